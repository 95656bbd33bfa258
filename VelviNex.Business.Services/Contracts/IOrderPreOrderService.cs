using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Saves an order with the services from its pre-order and returns its OrderId.
    /// </summary>
    public interface IOrderPreOrderService
    {
        int AddPreOrderToOrder(OrderPreOrder orderPreOrder);
    }
}
