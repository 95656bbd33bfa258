/*
 * Asks which kind of data to insert through three choice controls, and closes with DialogResult
 * true only when one of them is checked.
 */
using System;
using System.Windows;
using VelviNex.Client.Core;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Interaction logic for InsertData.xaml
    /// </summary>
    public partial class InsertData
    {
        private readonly IMessageBoxService _messageBoxService;

        public InsertData(IMessageBoxService messageBoxService)
        {
            _messageBoxService = messageBoxService;
            InitializeComponent();
        }

        private void OkClick(object sender, EventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true counts; with none checked the
            // warning shows and the dialog stays open.
            if (!(FromDatabase.IsChecked == true || NewData.IsChecked == true || Slate.IsChecked == true))
            {
                _messageBoxService.Warning("please select what type of data you want to insert.");
                return;
            }

            DialogResult = true;
            Close();
        }

        private void CancelClick(object sender, EventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
