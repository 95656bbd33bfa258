/*
 * Holds OrderService entities through the repository base and adds a procedure-backed list of
 * service info for one order.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class OrderServiceRepository : RepositoryBase<OrderService>, IOrderServiceRepository
    {
        public OrderServiceRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        /// <summary>
        /// ToList executes the procedure and reads every row before returning, so the caller gets a
        /// detached list.
        /// </summary>
        public IEnumerable<OrderServiceInfo> GetByOrderId(int orderId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("orderID", orderId)
            };

            return DataContext.Database.SqlQuery<OrderServiceInfo>("[dbo].[OrderServiceGetByOrderID] @orderID", parameters.ToArray()).ToList();
        }
    }
}
