/*
 * Queues changes to existing imported orders on the factory's shared context, where the import
 * unit of work saves them on Commit.
 */
using System.Collections.Generic;
using Velvinex.DataAccess.Imports.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Repositories
{
    /// <summary>
    /// Updates existing orders one by one through RepositoryBase.Update.
    /// </summary>
    public class OrderImportRepository : RepositoryBase<Order>, IOrderImportRepository
    {
        public OrderImportRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        public void UpdateOrders(IEnumerable<Order> orders)
        {
            foreach (var order in orders)
            {
                // When another instance with this order's key is already tracked, its values are
                // copied onto that instance instead.
                Update(order);
            }
        }
    }
}
