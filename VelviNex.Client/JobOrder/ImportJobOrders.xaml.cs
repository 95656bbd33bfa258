/*
 * Lets the user choose a Timestone order file, either by browsing or through FilePath's text, and
 * sends that path to TimeStoneImportHelper for the job id fixed at construction. The helper and
 * the message service are resolved from App once per window, so repeated Import clicks reuse them.
 * Browse only fills FilePath; Import checks it, passes the path and the header checkbox, and
 * closes the window after a successful import.
 */
using System.Windows;
using Microsoft.Win32;
using VelviNex.Client.Contracts;
using VelviNex.Core.FileReader;
using VelviNex.Factory.Contracts;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Imports a Timestone order file into the job whose images were just imported.
    /// </summary>
    public partial class ImportJobOrders
    {
        private readonly int _jobId;
        private readonly TimeStoneImportHelper _timeStoneImportHelper;
        private readonly IMessageBoxService _messageBoxService;

        public ImportJobOrders(int jobId)
        {
            InitializeComponent();

            _jobId = jobId;
            _timeStoneImportHelper = new TimeStoneImportHelper(App.Resolve<ITextFileReader>(),
                                                               App.Resolve<IImportOrderFactoryService>(),
                                                               App.Resolve<IJobProxyContract>(),
                                                               App.Resolve<IJobImportProxyContract>());
            _messageBoxService = App.Resolve<IMessageBoxService>();
        }

        private void BrowseOnClick(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = "Timestone order files (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*" };
            if (openFileDialog.ShowDialog() == true)
            {
                FilePath.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// The window stays open when the import reports an error.
        /// </summary>
        private void ImportOnClick(object sender, RoutedEventArgs e)
        {
            // Only an empty string is rejected here; whitespace or any other text goes to the
            // helper unchanged.
            if (string.IsNullOrEmpty(FilePath.Text))
            {
                _messageBoxService.Warning("Please choose a Timestone order file first.");
                return;
            }

            // IsChecked is a nullable bool, so both an unchecked and an indeterminate box mean the
            // file has no header row.
            var response = _timeStoneImportHelper.Import(_jobId, FilePath.Text, FirstRowIsHeader.IsChecked == true);
            if (response.IsErrorMessage)
            {
                _messageBoxService.Warning(response.Message);
                return;
            }

            _messageBoxService.Show("The Timestone orders have been imported.");
            Close();
        }
    }
}
