/*
 * Saves an order from a pre-order request and rebuilds its service rows from the request's
 * pre-order flags. AddPreOrderToOrder runs three steps in a fixed order: SaveOrder stores the
 * order, RemoveExistingServices deletes the order's current services, and SaveServices adds one
 * service per set flag. A final Commit ends the call. The steps share one unit of work, and
 * services are matched by description against a hardcoded lookup.
 */
using System.Linq;
using VelviNex.Business.Contracts;
using VelviNex.Business.HardcodedLookups;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Services
{
    /// <summary>
    /// Replaces an order's services with those derived from its pre-order flags.
    /// </summary>
    public class OrderPreOrderService : IOrderPreOrderService
    {
        private readonly IOrderRepository _orderRepository;
        private readonly IOrderServiceRepository _orderServiceRepository;
        private readonly IUnitOfWork _unitOfWork;

        public OrderPreOrderService(IOrderRepository orderRepository, IOrderServiceRepository orderServiceRepository, IUnitOfWork unitOfWork)
        {
            _orderRepository = orderRepository;
            _orderServiceRepository = orderServiceRepository;
            _unitOfWork = unitOfWork;
        }

        public int AddPreOrderToOrder(OrderPreOrder orderPreOrder)
        {
           var order = SaveOrder(orderPreOrder);

           // Services are removed by OrderId; a new order got its key when SaveOrder committed it.
           RemoveExistingServices(order.OrderId);

           // The services use orderPreOrder.Order.OrderId, the instance Add returned.
           SaveServices(orderPreOrder);

            _unitOfWork.Commit();

            return order.OrderId; 
        }

        private Order SaveOrder(OrderPreOrder orderPreOrder)
        {
            var order = orderPreOrder.Order;
            // A positive OrderId means an existing order, which is updated here and left for the
            // caller's commit. Zero or negative means a new order.
            if (order.OrderId > 0)
            {
                _orderRepository.Update(orderPreOrder.Order);
            }
            else
            {
                order = _orderRepository.Add(orderPreOrder.Order);
                // The new order is committed at once so it has its key before its services are
                // deleted and added.
                _unitOfWork.Commit();
            }
            return order;
        }

        private void RemoveExistingServices(int orderId)
        {
            // This removes every service of the order, including ones not tied to a pre-order
            // flag, so afterwards the flags alone decide which services the order has.
            _orderServiceRepository.Delete(e=>e.OrderId.Equals(orderId));
        }

        private void SaveServices(OrderPreOrder orderPreOrder)
        {
            // Each flag adds at most one service. Retouching and Spray are nullable, and a null
            // counts as unset, so with all flags off the order ends with no services.
            if (orderPreOrder.PreOrderData.IsGreenScreen)
                AddOrderService(orderPreOrder, "Green Screen");

            if(orderPreOrder.PreOrderData.Retouching.GetValueOrDefault())
                AddOrderService(orderPreOrder, "Facial _Retouching");

            if (orderPreOrder.PreOrderData.Spray.GetValueOrDefault())
                AddOrderService(orderPreOrder, "_Spray");
        }

        private void AddOrderService(OrderPreOrder orderPreOrder, string serviceDescription)
        {
            // Matching is exact and case-sensitive; an unknown description is skipped with no
            // error.
            var service = HardcodedLookups.Services.Instance.Repository.FirstOrDefault(s => s.ServiceDesc.Equals(serviceDescription));
            if (!(service is null))
            {
                var orderService = new Entities.OrderService()
                                   {
                                       JobId = orderPreOrder.Order.JobId,
                                       OrderId = orderPreOrder.Order.OrderId,
                                       ServiceId = service.ServiceId,
                                       ServiceValueText = service.ServiceDesc
                                   };
                _orderServiceRepository.Add(orderService); 
            }          
        }
    }
}
