/*
 * Client-side subject calls without a user name; Get takes a subject id and a school id, and
 * Delete takes the whole record.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and deletes subject records.
    /// </summary>
    public interface ISubjectDataProxyContract
    {
        void Delete(SubjectData subjectData);
        SubjectData Get(int velvinexId, int schoolId);
        IEnumerable<SubjectData> GetForSchool(int schoolId);
        SubjectData Save(SubjectData subjectData);
    }
}
