using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, searches, saves and deletes subjects.
    /// </summary>
    public interface ISubjectDataService
    {
        void Delete(int id, string userName);
        void DeleteSchoolDatabase(int schoolId, string username);
        /// <summary>
        /// Returns null when the subject is missing or belongs to another school.
        /// </summary>
        SubjectData GetById(int subjectDataId, int schoolId);
        IEnumerable<SubjectData> GetForSchool(int schoolId);
        IEnumerable<SubjectData> GetByLastName(string lastname, int schoolId);
        IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest);
        IEnumerable<SubjectSearchInfo> SearchSchool(SubjectSearchRequest searchRequest);
        SubjectData Save(SubjectData subjectData, string username);
        void Save(List<SubjectData> subjects, string username);
    }
}
