using System.Collections.ObjectModel;
using VelviNex.Client.Contracts;

namespace VelviNex.Client.SubjectData
{
    /// <summary>
    /// Student data: the account's schools, the students of the chosen school, and the save and
    /// delete of one student.
    /// </summary>
    public class SubjectDataViewModel : BindableBase
    {
        private readonly ISchoolProxyContract _schoolProxy;
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly IMessageBoxService _messageBoxService;

        private ObservableCollection<Entities.School> _schools;
        private Entities.School _selectedSchool;
        private ObservableCollection<Entities.SubjectData> _subjects;
        private Entities.SubjectData _selectedSubject;

        public ObservableCollection<Entities.School> Schools
        {
            get { return _schools; }
            set { SetProperty(ref _schools, value); }
        }

        /// <summary>
        /// Choosing a school reads its students.
        /// </summary>
        public Entities.School SelectedSchool
        {
            get { return _selectedSchool; }
            set
            {
                if (SetProperty(ref _selectedSchool, value) && value != null)
                    Subjects = new ObservableCollection<Entities.SubjectData>(_subjectDataProxy.GetForSchool(value.SchoolId));
            }
        }

        public ObservableCollection<Entities.SubjectData> Subjects
        {
            get { return _subjects; }
            set { SetProperty(ref _subjects, value); }
        }

        public Entities.SubjectData SelectedSubject
        {
            get { return _selectedSubject; }
            set { SetProperty(ref _selectedSubject, value); }
        }

        public SubjectDataViewModel(ISchoolProxyContract schoolProxy, ISubjectDataProxyContract subjectDataProxy,
            IMessageBoxService messageBoxService)
        {
            _schoolProxy = schoolProxy;
            _subjectDataProxy = subjectDataProxy;
            _messageBoxService = messageBoxService;
            Schools = new ObservableCollection<Entities.School>(_schoolProxy.GetForAccount());
        }

        /// <summary>
        /// Saves the selected student as edited in the list.
        /// </summary>
        public void Save()
        {
            if (SelectedSubject == null)
                return;
            _subjectDataProxy.Save(SelectedSubject);
        }

        /// <summary>
        /// Deletes the selected student once the user confirms, and takes it off the list.
        /// </summary>
        public void Delete()
        {
            if (SelectedSubject == null)
                return;
            if (!_messageBoxService.Confirm(string.Format("Delete {0} {1}?", SelectedSubject.FirstName, SelectedSubject.LastName), "Delete student"))
                return;
            _subjectDataProxy.Delete(SelectedSubject);
            Subjects.Remove(SelectedSubject);
        }
    }
}
