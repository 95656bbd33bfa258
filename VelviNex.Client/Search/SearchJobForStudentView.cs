using VelviNex.Client.School;
using VelviNex.Client.SubjectData;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Search
{
    /// <summary>
    /// Finds a student in the job: the student lookup over the subjects entered in the job.
    /// </summary>
    public class SearchJobForStudentView : StudentLookup
    {
        public SearchJobForStudentView(int jobId, int schoolId)
        {
            DataContext = new StudentLookupViewModel
            {
                EnteredSubjects = App.Resolve<FindEnteredViewModel>().FindEntered(jobId, schoolId)
            };
        }

        /// <summary>
        /// The sequence to go to; null unless the lookup was closed with Go To Record.
        /// </summary>
        public SubjectSearchInfo SelectedSubject
        {
            get
            {
                if (Result != StudentLookupResult.GoToRecord)
                    return null;
                return new SubjectSearchInfo { SeqValue = ChosenSequence.ToString() };
            }
        }
    }
}
