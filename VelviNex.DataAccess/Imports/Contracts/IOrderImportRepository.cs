using System.Collections.Generic;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Contracts
{
    public interface IOrderImportRepository
    {
        /// <summary>
        /// Marks existing orders, tracked or detached, for update on Commit.
        /// </summary>
        void UpdateOrders(IEnumerable<Order> orders);
    }
}
