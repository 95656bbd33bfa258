using System.Collections.Generic;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Contracts
{
    public interface ISchoolDatabaseImportRepository
    {
        /// <summary>
        /// Queues a school's subjects as new rows.
        /// </summary>
        void Import(IEnumerable<SubjectData> schoolDatabase);
    }
}
