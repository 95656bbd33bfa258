/*
 * Exposes JobType entities through the repository base and adds no members of its own.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class JobTypeRepository : RepositoryBase<JobType>, IJobTypeRepository
    {
        public JobTypeRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
    }
}
