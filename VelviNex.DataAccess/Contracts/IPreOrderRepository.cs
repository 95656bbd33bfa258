/*
 * Pre-order repository contract that adds a query for the pre-orders matching a password.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IPreOrderRepository : IRepository<PreOrder>
    {
        IEnumerable<PreOrder> GetByPassword(string pw);
    }
}
