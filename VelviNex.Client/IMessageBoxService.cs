using System;

namespace VelviNex.Client
{
    /// <summary>
    /// Shows messages to the user and asks for confirmations.
    /// </summary>
    public interface IMessageBoxService
    {
        void Show(string message);
        void Warning(string message);
        void Error(Exception exception);
        bool Confirm(string message, string caption);
    }
}
