/*
 * Queues a school's subject rows as inserts on the shared context, in the same way as
 * SubjectDataImportRepository.
 */
using System.Collections.Generic;
using Velvinex.DataAccess.Imports.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Repositories
{
    /// <summary>
    /// Adds a school's subjects as new rows.
    /// </summary>
    public class SchoolDatabaseImportRepository : RepositoryBase<SubjectData>, ISchoolDatabaseImportRepository
    {
        public SchoolDatabaseImportRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        public void Import(IEnumerable<SubjectData> schoolDatabase)
        {
            // Every given row is tracked as Added, with no lookup of rows already stored.
            AddRange(schoolDatabase);
        }
    }
}
