/*
 * Builds a new job from the dialog's controls. On load it fills the job type, program and school
 * lists. On create it copies the selections onto a fresh Job in the view model and links either an
 * existing school database or a new School named from the text box. It then validates and saves
 * through the view model. The constructor does not set DataContext, so a NewJobViewModel must be
 * assigned before the create button can do anything.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace VelviNex.Client.Job
{
    /// <summary>
    ///     This is the class for a new job.
    /// </summary>
    public partial class NewJob
    {
        private readonly IJobTypeProxyContract _jobTypeProxy;
        private readonly IProgramProxyContract _programProxy;
        private readonly ISchoolProxyContract _schoolProxy;
        private readonly IMessageBoxService _messageBoxService;

        public NewJob(IJobTypeProxyContract jobTypeProxyContract, IProgramProxyContract programProxyContract,
          ISchoolProxyContract schoolProxyContract, IMessageBoxService messageBoxService)
        {
            _jobTypeProxy = jobTypeProxyContract;
            _programProxy = programProxyContract;
            _schoolProxy = schoolProxyContract;
            _messageBoxService = messageBoxService;
            InitializeComponent();
            // Looks up the style keyed by the Window type; TryFindResource yields null when no
            // such resource exists.
            Style = (Style)TryFindResource(typeof(Window));
        }

        private void CreateNewJobClick(object sender, RoutedEventArgs e)
        {
            // Returns silently unless the view model has been set as DataContext.
            if (DataContext is not NewJobViewModel viewModel) return;

            // A new Job is built on every click, so values from a rejected attempt are not carried
            // over.
            viewModel.CurrentJob = new Entities.Job { JobName = JobName.Text };

            if (Program.SelectedItem == null)
            {
                _messageBoxService.Warning("Please select a program");
                return;
            }
            // An item that is not a Program passes the null check but leaves ProgramId unset;
            // ValidJob then checks it through the program lookup.
            if (Program.SelectedItem is Entities.Program program)
                viewModel.CurrentJob.ProgramId = program.ProgramId;

            if (JobType.SelectedItem == null)
            {
                _messageBoxService.Warning("Please select a jobtype");
                return;
            }
            if (JobType.SelectedItem is Entities.JobType jobType)
                viewModel.CurrentJob.JobTypeId = jobType.JobTypeId;

            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked and
            // takes the new-database branch.
            if (database.IsChecked == true) // Create from existing database
            {
                if (SchoolDatabases.SelectedItem == null)
                {
                    _messageBoxService.Warning("Please select a database");
                    return;
                }
                if (SchoolDatabases.SelectedItem is Entities.School school)
                    viewModel.CurrentJob.SchoolId = school.SchoolId;
                // SaveJob saves this school only if its SchoolId is zero or less; otherwise it
                // just copies the id.
                viewModel.CurrentSchool = SchoolDatabases.SelectedItem as Entities.School;
            }
            else
            {
                viewModel.CurrentSchool = new Entities.School();
                viewModel.CurrentJob.School = newDatabaseName.Text;
                viewModel.CurrentSchool.SchoolName = newDatabaseName.Text;
                // DataEntry is set only for a manually entered database.
                viewModel.CurrentJob.DataEntry = true;
            }
            if (viewModel.ValidJob())
            {
                viewModel.SaveJob();
                DialogResult = true;
                Close();
                return;
            }
            // On failure the dialog stays open and shows the first rule that ValidJob found
            // broken.
            _messageBoxService.Warning(viewModel.JobValidationError);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var type in _jobTypeProxy.GetAll()) 
                JobType.Items.Add(type);
            foreach (var program in _programProxy.GetForAccount())
                this.Program.Items.Add(program);
            foreach (var school in _schoolProxy.GetForAccount(true))
                SchoolDatabases.Items.Add(school);
            SchoolDatabases.Items.SortDescriptions.Clear();
            SchoolDatabases.Items.SortDescriptions.Add(new(
              "SchoolName", System.ComponentModel.ListSortDirection.Ascending));

        }

        private void manualentry_Checked(object sender, RoutedEventArgs e)
        {
            // Checking manual entry copies the job name into the database name, replacing any text
            // already typed there.
            newDatabaseName.Text = JobName.Text;
        }
    }
}
