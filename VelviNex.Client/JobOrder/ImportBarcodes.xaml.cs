using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Lets the user pick the barcode scan files to import; the caller reads Selections when
    /// DialogResult is true.
    /// </summary>
    public partial class ImportBarcodes
    {
        public ImportBarcodes()
        {
            InitializeComponent();
            Selections = new List<string>();
        }

        /// <summary>
        /// The chosen files, in list order.
        /// </summary>
        public List<string> Selections { get; private set; }

        private void AddFilesOnClick(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Multiselect = true,
                Filter = "Barcode scan files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*"
            };
            if (openFileDialog.ShowDialog() == true)
            {
                foreach (var fileName in openFileDialog.FileNames.Where(f => !Files.Items.Contains(f)))
                {
                    Files.Items.Add(fileName);
                }
            }
        }

        private void RemoveOnClick(object sender, RoutedEventArgs e)
        {
            Files.Items.Remove(Files.SelectedItem);
        }

        /// <summary>
        /// Does nothing until at least one file is listed.
        /// </summary>
        private void ImportOnClick(object sender, RoutedEventArgs e)
        {
            if (Files.Items.Count == 0)
                return;

            Selections = Files.Items.Cast<string>().ToList();
            DialogResult = true;
        }
    }
}
