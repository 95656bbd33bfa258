using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads the pre-order data of a school.
    /// </summary>
    public interface IPreOrderDataProxyContract
    {
        Dictionary<int, List<PreOrderData>> GetPreOrders(int schoolId);
    }
}
