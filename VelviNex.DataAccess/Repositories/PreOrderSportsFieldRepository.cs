/*
 * Pre-order sports field repository that relies entirely on the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PreOrderSportsFieldRepository : RepositoryBase<PreOrderSportsField>, IPreOrderSportsFieldRepository
    {
        public PreOrderSportsFieldRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
