using System.Windows;
using VelviNex.Client.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Search
{
    /// <summary>
    /// Looks a student up in the school by name or VelviNex id, to link it to the current image.
    /// </summary>
    public partial class SearchSchooldForStudentView : Window
    {
        private readonly int _schoolId;
        private readonly ISubjectSearchContract _subjectSearchProxy;

        /// <summary>
        /// True when the window was closed with a chosen student (SelectedSubject).
        /// </summary>
        public bool IsInsert { get; private set; }

        public SubjectSearchInfo SelectedSubject { get; private set; }

        public SearchSchooldForStudentView(int schoolId)
        {
            InitializeComponent();
            _schoolId = schoolId;
            _subjectSearchProxy = App.Resolve<ISubjectSearchContract>();
            LastName.Focus();
        }

        /// <summary>
        /// An id box that holds no number searches by name only.
        /// </summary>
        private void Search_OnClick(object sender, RoutedEventArgs e)
        {
            int id;
            Students.ItemsSource = _subjectSearchProxy.SearchSchool(new SubjectSearchRequest
            {
                SchoolId = _schoolId,
                LastName = LastName.Text,
                FirstName = FirstName.Text,
                RecId = int.TryParse(VelvinexId.Text, out id) ? id : (int?)null
            });
        }

        private void Insert_OnClick(object sender, RoutedEventArgs e)
        {
            SelectedSubject = Students.SelectedItem as SubjectSearchInfo;
            if (SelectedSubject == null)
                return;
            IsInsert = true;
            DialogResult = true;
        }
    }
}
