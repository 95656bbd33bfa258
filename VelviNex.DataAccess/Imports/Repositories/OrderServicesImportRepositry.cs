/*
 * Queues imported order services as inserts on the shared context, for the import unit of work to
 * save.
 */
using System.Collections.Generic;
using Velvinex.DataAccess.Imports.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Repositories
{
    /// <summary>
    /// Adds new order services.
    /// </summary>
    public class OrderServicesImportRepositry : RepositoryBase<OrderService>, IOrderServicesImportRepositry
    {
        public OrderServicesImportRepositry(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        public void Import(IEnumerable<OrderService> orderServices)
        {
            // Each given instance is tracked as Added, and an empty sequence queues nothing.
            AddRange(orderServices);
        }
    }
}
