/*
 * Service repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class ServiceRepository : RepositoryBase<Service>, IServiceRepository
    {
        public ServiceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
