/*
 * Code-behind for a job details window for underclass jobs, holding subject field checkboxes plus
 * school, school year, green screen, blank record, staff and senior settings. Window_Loaded copies
 * these from the JobDetailsViewModel in DataContext into the controls. OkButtonClick copies them
 * back and saves the job on a BackgroundWorker behind a modal progress window. The completion
 * handler stores the save error and closes the progress window, which lets OkButtonClick either
 * show the error or close the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Interaction logic for UnderclassJobDetailsView.xaml
    /// </summary>
    public partial class UnderclassJobDetailsView
    {
        private readonly IProgramProxyContract _programProxy;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Checkbox names double as field names for the model's FieldEnabled and EnableField calls.
        /// </summary>
        public List<CheckBox> CheckboxList;
        private JobDetailsViewModel _dataContext;

        /// <summary>
        /// A new window replaces this one on each OK click, and the completion handler closes
        /// whichever instance is current.
        /// </summary>
        private ProgressWindow _progressWindow = new ProgressWindow();
        private Exception _saveError;

        public UnderclassJobDetailsView()
        {
            InitializeComponent();
            _programProxy = App.Resolve<IProgramProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            CheckboxList = new List<CheckBox>
                               {
                                   FirstName, LastName, Address, City, State, Zip, Phone1, Phone2, Parent1,
                                   Parent2, Email, StudentId, Grade, DateOfBirth, Teacher, Homeroom, Custom1, Custom2,
                                   Custom3, Pose
                               };
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _dataContext = DataContext as JobDetailsViewModel;
            var programList = _programProxy.GetForAccount();
            foreach (var prog in programList)
            {
                Program.Items.Add(prog);
                if (_dataContext == null || prog.ProgramId != _dataContext.CurrentJob.ProgramId) continue;
                Program.SelectedItem = prog;
            }
            // From here on the model is used without a null check, so the window expects
            // DataContext to be a JobDetailsViewModel.
            JobName.Text = _dataContext.CurrentJob.JobName;
            SchoolName.Text = _dataContext.CurrentJob.School;
            SchoolYear.Text = _dataContext.CurrentJob.SchoolYear;
            DefaultGreenScreen.Text = _dataContext.CurrentJob.DefaultGreenScreen;
            _dataContext.InitField(_dataContext.CurrentJob.JobId);

            foreach (var cb in CheckboxList)
            {
                cb.IsChecked = _dataContext.FieldEnabled(cb.Name);
            }

            // Items are added before SelectedValue is set, because a value with no matching item
            // selects nothing. An empty DefaultBlankRecord therefore leaves this list with no
            // selection.
            BlankRecList.Items.Add("Leave Blank");
            BlankRecList.Items.Add("NB");
            BlankRecList.Items.Add("NB1");
            BlankRecList.SelectedValue = _dataContext.CurrentJob.DefaultBlankRecord;

            StaffOptions.Items.Add("Leave Blank");
            StaffOptions.Items.Add("NB");
            StaffOptions.Items.Add("NB1");
            StaffOptions.Items.Add("Package");
            // Unlike the blank record list, a null or empty stored type maps to "Leave Blank"; for
            // example, a job with no StaffOptionType shows Leave Blank.
            StaffOptions.SelectedValue = String.IsNullOrEmpty(_dataContext.CurrentJob.StaffOptionType) ? "Leave Blank" : _dataContext.CurrentJob.StaffOptionType;
            StaffOptionValue.Text = _dataContext.CurrentJob.StaffOptionValue;

            SeniorOptions.Items.Add("Leave Blank");
            SeniorOptions.Items.Add("NB");
            SeniorOptions.Items.Add("NB1");
            SeniorOptions.SelectedValue = String.IsNullOrEmpty(_dataContext.CurrentJob.SeniorOptionValue) ? "Leave Blank" : _dataContext.CurrentJob.SeniorOptionValue;


            // Only one radio button is set here: true checks Yes, false checks No, and the other
            // keeps its XAML state.
            if (_dataContext.CurrentJob.ChargeForGreenScreen)
            {
                GreenScreenYes.IsChecked = _dataContext.CurrentJob.ChargeForGreenScreen;
            }
            else
            {
                GreenScreenNo.IsChecked = !_dataContext.CurrentJob.ChargeForGreenScreen;
            }
        }

        void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // This scans every checkbox, and a single checked box is enough to pass the check
            // below.
            var anyChecked = false;
            foreach (var cb in CheckboxList)
            {
                if (cb.IsChecked.GetValueOrDefault())
                {
                    anyChecked = true;
                }
            }

            if (!anyChecked)
            {
                _messageBoxService.Show("No fields for subject data are checked. Please check at least 1 field.");
                return;
            }

            _dataContext.ResetFields();

            foreach (var cb in CheckboxList)
            {
                _dataContext.EnableField(cb.Name, cb.IsChecked.GetValueOrDefault());
            }
            _dataContext.CurrentJob.JobName = JobName.Text;
            _dataContext.CurrentJob.School = SchoolName.Text;
            _dataContext.CurrentJob.SchoolYear = SchoolYear.Text;
            // No selection is stored as an empty string rather than null.
            _dataContext.CurrentJob.DefaultBlankRecord = BlankRecList.SelectedValue == null ? string.Empty : BlankRecList.SelectedValue.ToString();
            _dataContext.CurrentJob.DefaultGreenScreen = DefaultGreenScreen.Text;
            // Charging is true only when Yes is checked; an unset Yes counts as false.
            _dataContext.CurrentJob.ChargeForGreenScreen = GreenScreenYes.IsChecked.GetValueOrDefault();
            // The combo boxes' displayed text is stored, so choosing Leave Blank saves that text,
            // not an empty string.
            _dataContext.CurrentJob.StaffOptionType = StaffOptions.Text;
            _dataContext.CurrentJob.StaffOptionValue = StaffOptionValue.Text;
            _dataContext.CurrentJob.SeniorOptionValue = SeniorOptions.Text;

            var program = Program.SelectedItem as VelviNex.Entities.Program;
            if (program != null)
            {
                _dataContext.CurrentJob.ProgramId = program.ProgramId;
            }
            _progressWindow = new ProgressWindow();

            var bw = new BackgroundWorker();
            bw.DoWork += OkButtonDoWork;
            bw.RunWorkerCompleted += OkButtonRunWorkerCompleted;
            bw.RunWorkerAsync();

            // Blocks until the save completes and OkButtonRunWorkerCompleted closes the progress
            // window; a failed save shows its error and leaves the dialog open.
            _progressWindow.ShowDialog();

            if (_saveError != null)
            {
                _messageBoxService.Error(_saveError);
                return;
            }
            DialogResult = true;
            Close();
        }

        void OkButtonRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _saveError = e.Error;
            _progressWindow.Close();
        }

        void OkButtonDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on a worker thread. BackgroundWorker catches any exception from SaveJob,
            // and it arrives as the completion event's Error.
            _dataContext.SaveJob();
        }
    }
}
