using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Imports a school database of subjects.
    /// </summary>
    public interface ISchoolDatabaseService
    {
        void ImportDatabase(IEnumerable<SubjectData> schoolDatabase);
    }
}
