/*
 * Repository contract for order services that adds a read-only listing of the services for one
 * order.
 */
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System.Collections.Generic;

namespace VelviNex.DataAccess.Contracts
{
    public interface IOrderServiceRepository : IRepository<OrderService>
    {
        IEnumerable<OrderServiceInfo> GetByOrderId(int orderId);
    }
}
