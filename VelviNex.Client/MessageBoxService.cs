/*
 * Shows the client's messages in modal WPF message boxes: plain notes and warnings under the
 * VelviNex caption, errors by the exception's text, and yes/no questions. Each call blocks until
 * the user closes the box.
 */
using System;
using System.Windows;

namespace VelviNex.Client
{
    /// <summary>
    /// Shows messages in WPF message boxes.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        public void Show(string message)
        {
            MessageBox.Show(message, "VelviNex");
        }

        public void Warning(string message)
        {
            MessageBox.Show(message, "VelviNex", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void Error(Exception exception)
        {
            // Only the exception's Message is shown, under an Error caption; its stack trace and
            // inner exceptions are not.
            MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// True when the user answers Yes.
        /// </summary>
        public bool Confirm(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
