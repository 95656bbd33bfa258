using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Factory.Contracts
{
    /// <summary>
    /// Builds the orders, order services and subjects of a job import from imported rows.
    /// </summary>
    public interface IJobFactoryService
    {
        Order CreateOrder(int jobId, int accountId, int recId, ImportOrder importOrder);
        void UpdateOrderWithPackages(ImportOrder importOrder, Order order);
        IEnumerable<OrderService> CreateOrderServices(int jobId, int orderId, ImportOrder importOrder);
        SubjectData CreateSubjectData(int schoolId, ImportOrder importOrder);
    }
}
