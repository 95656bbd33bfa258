/*
 * Shows a dialog that lists the account's jobs sorted by name and lets the user load one, by
 * button or double-click, or delete one, by button or the Delete key after a confirmation. Loading
 * is refused with a warning when the job is marked open on another computer. IsJobOpen stores the
 * fetched open-record in _jobOpen, and SetJobAsOpen reuses it, so the two must run in that order
 * for the same job. The chosen job is left in the view model's CurrentJob, and DialogResult is set
 * to true only after the job has been marked open.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;

namespace VelviNex.Client.Job
{
    /// <summary>
    ///     This class is responsible for loading an existing job.
    /// </summary>
    public partial class LoadJobView
    {
        private readonly IMessageBoxService _messageBoxService;
        private readonly IJobOpenProxy _jobOpenProxy;
        /// <summary>
        /// Filled by IsJobOpen and read by SetJobAsOpen.
        /// </summary>
        private JobOpen _jobOpen;

        public LoadJobView()
        {
            InitializeComponent();
            // The handlers read this back as LoadJobViewModel and do nothing view-model related if
            // it is something else.
            DataContext = App.Resolve<LoadJobViewModel>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _jobOpenProxy = App.Resolve<IJobOpenProxy>();
        }
        /// <summary>
        ///     This method is called when one clicks on the cancel button. 
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        /// <summary>
        ///     This method is called when one clicks on the load button.
        /// </summary>
        private void LoadJobClick(object sender, RoutedEventArgs e)
        {
            // The `is` test is also false when nothing is selected, so a null selection gets the
            // same warning.
            if (!(AvailableJobs.SelectedItem is Entities.Job))
            {
                _messageBoxService.Warning("Please select an available job.");
                return;
            }
            if (DataContext is LoadJobViewModel viewModel)
            {
                // CurrentJob is set before the open check, so it keeps the job even when loading
                // is refused and the dialog stays open.
                viewModel.CurrentJob = (Entities.Job)AvailableJobs.SelectedItem;
                if (!IsJobOpen(viewModel.CurrentJob.JobId))
                {
                    SetJobAsOpen(viewModel.CurrentJob.JobId);
                    DialogResult = true;
                    Close();
                }
            }
        }
        /// <summary>
        ///     This method is called when the view is loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the loop is guarded by the if; sorting and selection below run either way.
            if (DataContext is LoadJobViewModel viewModel)
                foreach (var job in viewModel.GetJobs())
                {
                    AvailableJobs.Items.Add(job);
                }
            AvailableJobs.Items.SortDescriptions.Clear();
            // The sort applies to the items view, so the index 0 set below selects the first job
            // by JobName.
            AvailableJobs.Items.SortDescriptions.Add(new SortDescription("JobName", ListSortDirection.Ascending));
            if (AvailableJobs.Items.Count > 0)
            {
                AvailableJobs.Focus();
                AvailableJobs.SelectedIndex = 0;
            }
        }

        private void DeleteJobClick(object sender, RoutedEventArgs e)
        {
            DeleteJob();
        }

        private void AvailableJobs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click goes through the same checks and warnings as the load button.
            LoadJobClick(sender, e);
        }

        /// <summary>
        /// Get Job by Id
        ///     if existingJob is not null
        ///         if existingJob IsOpen and existingJob.Computer is not ThisComputer...
        ///           WarningMessage that is already opened on the computer...
        ///           return true;
        ///     return false;
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        private bool IsJobOpen(int jobId)
        {
            _jobOpen = _jobOpenProxy.IsOpen(jobId);
            // A job marked open on this same machine does not block loading; for example, if
            // Computer equals MachineName, this returns false.
            if (_jobOpen is not null && _jobOpen.IsOpen && _jobOpen.Computer != Environment.MachineName)
            {
                _messageBoxService.Warning("The selected job is already opened on the computer " +
                    _jobOpen.Computer + ".");
                return true;
            }

            return false;
        }

        private void SetJobAsOpen(int jobId) 
        {
            // A record fetched by IsJobOpen is sent as it was fetched; only when none was found is
            // a new one built with this machine and the current time.
            _jobOpen ??= new() { JobId = jobId, CloseDate = null, OpenDate = DateTime.Now, IsOpen = true, Computer = Environment.MachineName };
            _jobOpenProxy.Open(_jobOpen);
            
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete) DeleteJob();
        }

        private void DeleteJob() {
            // With no job selected, nothing happens and no message is shown.
            if (AvailableJobs.SelectedItem is not Entities.Job j) return;
            bool confirmed = _messageBoxService.Confirm("Are you sure you want to delete job " + j.JobName + "?", "delete");
            if (confirmed) {
                (DataContext as LoadJobViewModel)?.DeleteJob(j);
                AvailableJobs.Items.Remove(j);
            }
        }
    }
}
