/*
 * Subject data repository contract that adds read-only queries: the subject data for a job, plus
 * name and record-id searches within a job or a school.
 */
using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.DataAccess.Core;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.DataAccess.Contracts
{
    public interface ISubjectDataRepository : IRepository<SubjectData>
    {
        IEnumerable<JobOrderSubjectDataInfo> GetByJob(int id);
        IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest);
        IEnumerable<SubjectSearchInfo> SeachSchool(SubjectSearchRequest searchRequest);
    }
}
