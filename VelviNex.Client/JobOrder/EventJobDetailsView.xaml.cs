/*
 * Edits an event job's name, event texts, date, school and program, and chooses which subject-data
 * fields are active, working on the JobDetailsViewModel supplied as DataContext. Window_Loaded
 * copies the job into the controls and asks the model for each checkbox's state. OkButtonClick
 * copies the controls back, then saves on a BackgroundWorker while a modal ProgressWindow blocks.
 * The completed handler records any error and closes the progress window, which lets OkButtonClick
 * resume and either report the error or close with DialogResult true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Client.Job;
using VelviNex.Client;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Interaction logic for EventJobDetailsView.xaml
    /// </summary>
    public partial class EventJobDetailsView : Window
    {
        private readonly IProgramProxyContract _programProxy;
        private readonly IMessageBoxService _messageBoxService;

        /// <summary>
        /// Each checkbox's Name doubles as the field-name key in the view model, so a checkbox
        /// added here must be named exactly after a field from the field proxy, or EnableField
        /// throws when OK is clicked.
        /// </summary>
        public List<CheckBox> CheckboxList;
        
        private JobDetailsViewModel _dataContext;
        private ProgressWindow _progressWindow;
        private System.Exception _saveError;

        public EventJobDetailsView()
        {
            InitializeComponent();
            _programProxy = App.Resolve<IProgramProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            CheckboxList = new List<CheckBox>
                               {
                                   FirstName, LastName, Homeroom, Custom1, Custom2, Custom3, Pose
                               };
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            bool atLeastOneFieldChecked = false;
            foreach (var cb in CheckboxList)
            {
                if (cb.IsChecked == true)
                {
                    atLeastOneFieldChecked = true;
                }
            }
            if (!atLeastOneFieldChecked)
            {
                _messageBoxService.Show("No fields for subject data are checked. Please check at " +
                                        "least 1 field.");
                return;
            }
            // ResetFields rebuilds the field map from the full field list without the job's saved
            // states, so the checked boxes alone decide FieldActive below; fields without a
            // checkbox keep whatever the field proxy returned.
            _dataContext.ResetFields();
            foreach (CheckBox cb in CheckboxList)
            {
                _dataContext.EnableField(cb.Name, cb.IsChecked == true);
            }
            _dataContext.CurrentJob.JobName = JobName.Text;
            _dataContext.CurrentJob.EventText1 = Event1.Text;
            _dataContext.CurrentJob.EventText2 = Event2.Text;
            _dataContext.CurrentJob.EventDate = Date.Text;
            _dataContext.CurrentJob.School = SchoolName.Text;
            var program = Program.SelectedItem as VelviNex.Entities.Program;
            if (program != null)
            {
                _dataContext.CurrentJob.ProgramId = program.ProgramId;
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OkButtonClickDoWork;
            worker.RunWorkerCompleted += OkButtonClickRunWorkerCompleted;
            _progressWindow = new ProgressWindow();
            // RunWorkerCompleted is posted through the UI thread's synchronization context, so it
            // can run only once ShowDialog is pumping messages; ShowDialog therefore returns after
            // the save has finished, whether it succeeded or failed.
            worker.RunWorkerAsync(); 
            _progressWindow.ShowDialog();

            // A failed save shows its error and leaves the dialog open.
            if (_saveError != null)
            {
                _messageBoxService.Error(_saveError);
                return;
            }
            DialogResult = true;
            Close();
        }

        private void OkButtonClickRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is null when SaveJob returned normally, so each run replaces the error left
            // by an earlier failed attempt.
            _saveError = e.Error;
            _progressWindow.Close();
        }

        private void OkButtonClickDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; an exception thrown here reaches the completed handler
            // as e.Error.
            _dataContext.SaveJob();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be a JobDetailsViewModel whose CurrentJob is loaded,
            // because the lines below read it without a null check.
            _dataContext = DataContext as JobDetailsViewModel;
            var programs = _programProxy.GetForAccount();
            foreach (var program in programs)
            {
                Program.Items.Add(program);
                // Selects the program matching the job's saved ProgramId; if none matches, nothing
                // is selected and OK keeps that ProgramId.
                if (program.ProgramId == _dataContext.CurrentJob.ProgramId)
                {
                    Program.SelectedItem = program;
                }
            }

            JobName.Text = _dataContext.CurrentJob.JobName;
            Event1.Text = _dataContext.CurrentJob.EventText1;
            Event2.Text = _dataContext.CurrentJob.EventText2;
            Date.Text = _dataContext.CurrentJob.EventDate;
            SchoolName.Text = _dataContext.CurrentJob.School;
            // InitField must run before the checkbox loop, because FieldEnabled returns false
            // while no field map exists; it applies the job's saved Active flags to every field.
            _dataContext.InitField(_dataContext.CurrentJob.JobId);
            foreach (var cb in CheckboxList)
            {
                cb.IsChecked = _dataContext.FieldEnabled(cb.Name);
            }
        }
    }
}
