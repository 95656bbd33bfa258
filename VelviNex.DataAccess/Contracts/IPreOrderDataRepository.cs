/*
 * Repository contract for pre-order data that adds a query returning every record for one school.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Core;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.DataAccess.Contracts
{
    public interface IPreOrderDataRepository : IRepository<PreOrderData>
    {
        IEnumerable<PreOrderData> GetBySchool(int schoolId);
    }
}
