/*
 * Repository for service-to-job-type join rows that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class ServiceToJobTypeJoinRepository : RepositoryBase<ServiceToJobTypeJoin>, IServiceToJobTypeJoinRepository
    {
        public ServiceToJobTypeJoinRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }

    
}
