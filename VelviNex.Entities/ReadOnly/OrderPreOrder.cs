/*
 * Pairs an Order with its PreOrderData in one object.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class OrderPreOrder
    {
        public Order Order { get; set; }
        public PreOrderData PreOrderData { get; set; }
    }
}
