using System.Collections.Generic;
using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.SubjectData
{
    /// <summary>
    /// Finds the subjects entered in a job: the school's subjects that have orders in the job,
    /// each with the sequences of those orders (the data of the student lookup).
    /// </summary>
    public class FindEnteredViewModel
    {
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly ISubjectSearchContract _subjectSearchProxy;

        public FindEnteredViewModel(ISubjectDataProxyContract subjectDataProxy, ISubjectSearchContract subjectSearchProxy)
        {
            _subjectDataProxy = subjectDataProxy;
            _subjectSearchProxy = subjectSearchProxy;
        }

        /// <summary>
        /// The job search gives a row per order of each subject, and a row with no sequence for a
        /// subject with no order in the job; such subjects are left out.
        /// </summary>
        public Dictionary<Entities.SubjectData, List<int>> FindEntered(int jobId, int schoolId)
        {
            var sequences = _subjectSearchProxy.SearchJob(new SubjectSearchRequest { JobId = jobId, SchoolId = schoolId })
                .Where(s => s.SeqValue != null)
                .ToLookup(s => s.SubjectInfoId, s => int.Parse(s.SeqValue));

            return _subjectDataProxy.GetForSchool(schoolId)
                .Where(s => sequences.Contains(s.SubjectInfoId))
                .ToDictionary(s => s, s => sequences[s.SubjectInfoId].ToList());
        }
    }
}
