/*
 * Modal job picker. Each selection change copies the chosen Job into the SelectJobViewModel taken
 * from DataContext at load. OK closes with DialogResult true only while a job is selected, and
 * Cancel closes with false.
 */
using System.Windows;
using VelviNex.Client.Core;
using VelviNex.Entities;

namespace VelviNex.Client.Reports
{
    using Job = VelviNex.Entities.Job;

    public partial class SelectJobForReportView
    {
        SelectJobViewModel _dataContext;
        public SelectJobForReportView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _dataContext = DataContext as SelectJobViewModel;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            // With nothing selected, OK leaves the dialog open.
            if (Jobs.SelectedItem != null)
            {
                DialogResult = true;
                Close();
            }
        }

        private void Jobs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A selected item that is not a Job gives null.
            _dataContext.SelectedJob = Jobs.SelectedItem as Job;
        }
    }
}
