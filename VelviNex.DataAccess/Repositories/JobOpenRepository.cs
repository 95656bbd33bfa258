/*
 * Exposes JobOpen entities through the repository base and adds no members of its own.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class JobOpenRepository : RepositoryBase<JobOpen>, IJobOpenRepository
    {
        public JobOpenRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }
    }
}
