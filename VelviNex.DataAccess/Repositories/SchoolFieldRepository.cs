/*
 * School field repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class SchoolFieldRepository : RepositoryBase<SchoolField>, ISchoolFieldRepository
    {
        public SchoolFieldRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
