/*
 * Code-behind for a job details window for sports jobs. On load it fills the program list and sets
 * each subject field and retain checkbox from the JobDetailsViewModel taken from DataContext. On
 * OK it writes the checkbox states, job name and program back to that model and saves it on a
 * BackgroundWorker while a modal progress window blocks the click handler. The completion handler
 * records any error and closes that window, which lets the handler go on. Window_Loaded must run
 * before the click handler or RetainVisibility, since both use the model it stores.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Interaction logic for SportsJobDetailsView.xaml
    /// </summary>
    public partial class SportsJobDetailsView
    {
        private readonly IProgramProxyContract _programProxy;
        private readonly IMessageBoxService _messageBoxService;
        private JobDetailsViewModel _dataContext;

        /// <summary>
        /// Each checkbox's Name is passed to the model as the field name, so these names must match
        /// the model's field keys.
        /// </summary>
        public List<CheckBox> CheckboxList;
        public List<CheckBox> RetainCheckboxList { get; set; }

        private ProgressWindow _progressWindow = new ProgressWindow();
        private Exception _saveError;

        public SportsJobDetailsView()
        {
            InitializeComponent();
            _programProxy = App.Resolve<IProgramProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            CheckboxList = new List<CheckBox>
                               {
                                   FirstName, LastName, Team, Coach, Uniform, Age, Height, Position, Town, League,
                                   Custom1, Custom2, Custom3, Pose,
                               };
            // Names here end in "Retain", and the part before it is the field name; for example,
            // TeamRetain gives Team.
            RetainCheckboxList = new List<CheckBox>
                               {
                                   TeamRetain,
                                   CoachRetain,
                                   TownRetain,
                                   LeagueRetain,
                                   Custom1Retain
                               };
        }

        public Visibility RetainVisibility
        {
            get
            {
                // Retain checkboxes are visible only for jobs with DataEntry set, and Hidden keeps
                // their layout space.
                return !(_dataContext.CurrentJob.DataEntry) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        void button_Click(object sender, RoutedEventArgs e)
        {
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

            // The model is reset only after the check passes, so an empty selection returns before
            // any field state is touched.
            _dataContext.ResetFields();

            foreach (var cb in CheckboxList)
            {
                _dataContext.EnableField(cb.Name, cb.IsChecked.GetValueOrDefault());
            }

            foreach (var cb in RetainCheckboxList)
            {
                var retainFieldName = cb.Name;
                if (retainFieldName == null)
                {
                    throw new ArgumentNullException("retainFieldName");
                }

                // IndexOf finds where the suffix starts: CoachRetain gives 5, and Substring(0, 5)
                // gives Coach. A name without "Retain" makes IndexOf return -1, and Substring then
                // throws.
                retainFieldName = retainFieldName.Substring(0, retainFieldName.IndexOf("Retain",
                                                                                       StringComparison.Ordinal));

                _dataContext.RetainField(retainFieldName, cb.IsChecked.GetValueOrDefault());
            }
            _dataContext.CurrentJob.JobName = JobName.Text;
            // With no program selected, the job keeps its earlier ProgramId.
            var program = Program.SelectedItem as VelviNex.Entities.Program;
            if (program != null)
            {
                _dataContext.CurrentJob.ProgramId = program.ProgramId;
            }
            // A fresh window is needed each time because a closed WPF Window cannot be shown
            // again.
            _progressWindow = new ProgressWindow();

            var bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += OkButtonClickDoWork;
            bw.RunWorkerCompleted += OkButtonClickRunWorkerCompleted;
            bw.RunWorkerAsync();

            // ShowDialog blocks here until OkButtonClickRunWorkerCompleted closes the window, so
            // the dialog closes only after SaveJob finishes; a failed save shows its error and
            // leaves the dialog open.
            _progressWindow.ShowDialog();

            if (_saveError != null)
            {
                _messageBoxService.Error(_saveError);
                return;
            }
            DialogResult = true;
            Close();
        }

        void OkButtonClickRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Error is null when SaveJob returned normally, so a successful retry clears an
            // earlier failure.
            _saveError = e.Error;
            _progressWindow.Close();
        }

        void OkButtonClickDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on a worker thread, and an exception from SaveJob reaches the completion
            // handler as e.Error instead of escaping.
            _dataContext.SaveJob();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a JobDetailsViewModel, the program list is still filled, but
            // no program is selected and the checkboxes are not set.
            _dataContext = DataContext as JobDetailsViewModel;
            var programList = _programProxy.GetForAccount();
            foreach (var prog in programList)
            {
                Program.Items.Add(prog);
                // When several programs share the job's ProgramId, the last one in the list stays
                // selected.
                if (_dataContext == null || prog.ProgramId != _dataContext.CurrentJob.ProgramId) continue;
                Program.SelectedItem = prog;
            }
            if (_dataContext != null)
            {
                JobName.Text = _dataContext.CurrentJob.JobName;
                // InitField must run before FieldEnabled and FieldRetained are read, or the
                // checkboxes reflect no job's fields.
                _dataContext.InitField(_dataContext.CurrentJob.JobId);
                foreach (var cb in CheckboxList)
                {
                    cb.IsChecked = _dataContext.FieldEnabled(cb.Name);
                }
                foreach (var cb in RetainCheckboxList)
                {
                    cb.IsChecked = _dataContext.FieldRetained(cb.Name);
                }
            }
        }
    }
}
