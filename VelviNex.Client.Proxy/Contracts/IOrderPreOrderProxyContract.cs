using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Adds a pre-order to an order.
    /// </summary>
    public interface IOrderPreOrderProxyContract
    {
        Order Save(OrderPreOrder orderPreOrder);
    }
}
