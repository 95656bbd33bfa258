/*
 * Declares the business operations on the services attached to orders, either singly or in lists.
 */
using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the services of orders.
    /// </summary>
    public interface IOrderServiceService
    {
        void AddRange(List<OrderService> toAdd);
        /// <summary>
        /// The three Delete overloads differ only by their arguments: one order id, a list of
        /// records, or a service, job and order id triple.
        /// </summary>
        void Delete(int orderId);
        void Delete(List<OrderService> toDestroy);
        void Delete(int serviceId, int jobId, int orderId);
        List<OrderService> GetByOrderId(int orderId);
        IEnumerable<OrderServiceInfo> GetOrderServices(int orderId);
        void Save(OrderService orderService);
    }
}
