/*
 * Pre-order field value repository that relies entirely on the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PreOrderFieldValueRepository : RepositoryBase<PreOrderFieldValue>, IPreOrderFieldValueRepository
    {
        public PreOrderFieldValueRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
