/*
 * Client-side calls on order services; several address a service by its description text rather
 * than by an id.
 */
using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the services of orders.
    /// </summary>
    public interface IOrderServiceProxyContract
    {
        void DeleteForDescription(string serviceDescription, int jobId, int orderId);
        void SaveForDescription(string serviceDescription, string serviceText, int jobId, int orderId);
        /// <summary>
        /// Get is overloaded: given a description, it returns one OrderService, and given only the
        /// order id, it returns the list for that order.
        /// </summary>
        OrderService Get(int orderId, string serviceDescription);
        IEnumerable<OrderServiceInfo> GetOrderServices(int orderId);
        List<OrderService> Get(int orderId);
        void Delete(List<OrderService> servicesToDestroy);
        void Delete(int orderId);
        void Save(List<OrderService> servicesToAdd);
    }
}
