/*
 * Edits an event job in a dialog. On load it fills a program list from the program proxy, copies
 * the view model's current job into the text boxes and sets seven subject-data checkboxes from the
 * model's field state. On OK it requires at least one checked box and writes the box states and
 * texts back into the job. It then saves the job on a background worker while a modal progress
 * window blocks the click handler. After that the dialog either shows the save error and stays
 * open, or closes with a true result.
 */
namespace VelviNex.Client.Job
{
    using System.Collections.Generic;

    using VelviNex.Client.Contracts;
    using VelviNex.Client.Core;
    using VelviNex.Client.JobOrder;

    /// <summary>
    /// Interaction logic for EventJobDetailsView.xaml
    /// </summary>
    public partial class EventJobDetailsView
    {
        private IProgramProxyContract _programProxy;
        private IMessageBoxService _messageBoxService;

        /// <summary>
        /// Each box's Name is the key passed to EnableField and FieldEnabled, so renaming a
        /// checkbox in the XAML changes which model field it controls.
        /// </summary>
        public List<System.Windows.Controls.CheckBox> Checkboxen;
        private JobDetailsViewModel _dataContext;
        private ProgressWindow _progressWindow;
        /// <summary>
        /// Set on the UI thread by the completed handler after every save and read once the
        /// progress dialog returns; null means SaveJob finished without throwing.
        /// </summary>
        private System.Exception _saveError;

        public EventJobDetailsView(IProgramProxyContract programProxyContract, IMessageBoxService messageBoxService)
        {
            _programProxy = programProxyContract;
            _messageBoxService = messageBoxService;
            InitializeComponent();

            Checkboxen = new List<System.Windows.Controls.CheckBox>
            {
                this.FirstName,
                this.LastName,
                this.Homeroom,
                this.Custom1,
                this.Custom2,
                this.Custom3,
                this.Pose
            };
        }

        private void OKButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkmarked = false;

            foreach (var cb in Checkboxen)
            {
                if (cb.IsChecked == true)
                {
                    checkmarked = true;
                }
            }

            if (!checkmarked)
            {
                _messageBoxService.Show("No fields for subject data are checked. Please check at least 1 field.");
                return;
            }

            //do the work first
            _dataContext.ResetFields();
            
            // The model's fields were just reset, so each checkbox now sets its own field; an
            // indeterminate (null) IsChecked counts as false.
            foreach (var cb in Checkboxen)
            {
                _dataContext.EnableField(cb.Name, cb.IsChecked.GetValueOrDefault());
            }
            
            _dataContext.CurrentJob.JobName = JobName.Text;
            _dataContext.CurrentJob.EventText1 = Event1.Text;
            _dataContext.CurrentJob.EventText2 = Event2.Text;
            _dataContext.CurrentJob.EventDate = Date.Text;
                        _dataContext.CurrentJob.School = SchoolName.Text;
            // With no program selected, the job keeps the ProgramId it already had.
            var program = this.Program.SelectedItem as VelviNex.Entities.Program;
            if (program != null)
            {
                _dataContext.CurrentJob.ProgramId = program.ProgramId;
            }
		    
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += OKButtonClickDoWork;
            worker.RunWorkerCompleted += OKButtonClickRunWorkerCompleted;
            _progressWindow = new ProgressWindow();
            // The worker is started before ShowDialog, which blocks until the completed handler
            // closes the progress window.
            worker.RunWorkerAsync();

            //Next, if all goes well, save the job.
            _progressWindow.ShowDialog();

            // A failed save shows its error and leaves the dialog open.
            if (_saveError != null)
            {
                // The job fields were already written into the model, so the user can press OK
                // again to retry the save.
                _messageBoxService.Error(_saveError);
                return;
            }

            //Post processing.
            DialogResult = true;
            Close();
        }

        //Called by the main thread when the worker thread has completed.
        private void OKButtonClickRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after SaveJob returns or throws; closing the progress window
            // is what lets ShowDialog in OKButtonClick return.
            _saveError = e.Error;
            _progressWindow.Close();
        }
        private void OKButtonClickDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a worker thread; an exception thrown here does not escape but arrives as
            // e.Error in the completed handler.
            _dataContext.SaveJob();
        }

        /// <summary>
        /// The program list and texts are loaded here, so the DataContext must already be a
        /// JobDetailsViewModel when the window loads.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _dataContext = DataContext as JobDetailsViewModel;

            var programs = _programProxy.GetForAccount();
            foreach (var program in programs)
            {
                this.Program.Items.Add(program);
                // Preselects the program whose id matches the job; if none matches, nothing is
                // selected and OK leaves ProgramId unchanged.
                if (program.ProgramId == _dataContext.CurrentJob.ProgramId)
                {
                    this.Program.SelectedItem = program;
                }
            }

            JobName.Text = _dataContext.CurrentJob.JobName;
            Event1.Text = _dataContext.CurrentJob.EventText1;
            Event2.Text = _dataContext.CurrentJob.EventText2;
            Date.Text = _dataContext.CurrentJob.EventDate;
            SchoolName.Text = _dataContext.CurrentJob.School;
            // InitField runs for the current job's id before FieldEnabled is queried for each
            // checkbox.
            _dataContext.InitField(_dataContext.CurrentJob.JobId);
            foreach (var cb in Checkboxen)
            {
                cb.IsChecked = _dataContext.FieldEnabled(cb.Name);
            }
        }
    }
}
