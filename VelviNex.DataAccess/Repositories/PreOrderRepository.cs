/*
 * Pre-order repository that adds a password lookup on top of the generic operations.
 */
using System.Collections.Generic;
using System.Data.Entity;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PreOrderRepository : RepositoryBase<PreOrder>, IPreOrderRepository
    {
        public PreOrderRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<PreOrder> GetByPassword(string pw)
        {
            // Exact equality on Password, so several pre-orders sharing one password are all
            // returned; if none match, the result is empty.
            return GetMany(po => po.Password == pw);
        }
    }
}
