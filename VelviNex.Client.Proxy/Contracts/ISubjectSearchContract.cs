using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Searches subjects within a job or a school.
    /// </summary>
    public interface ISubjectSearchContract
    {
        IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest);
        IEnumerable<SubjectSearchInfo> SearchSchool(SubjectSearchRequest searchRequest);
    }
}
