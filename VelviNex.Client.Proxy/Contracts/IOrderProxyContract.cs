/*
 * Client-side order calls; unlike the business order service, none of them takes a user name.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, inserts, saves and deletes orders.
    /// </summary>
    public interface IOrderProxyContract
    {
        void Delete(Order jobOrder);
        void DeleteInfo(int jobId, int sequence);
        IEnumerable<Order> GetByJob(int jobId);
        Order InsertInfo(int jobId, int sequence);
        /// <summary>
        /// Takes the whole Job where the business counterpart takes separate job and school ids.
        /// </summary>
        void UpdateWithPreOrder(Job job, bool refresh = false);
        Order GetPreOrder(int orderId);
        List<Order> Save(List<Order> toSave);
        int Save(Order order);
        /// <summary>
        /// Returns an int where the business counterpart returns a ServiceResponse.
        /// </summary>
        int SaveWithValidation(Order order, int schoolId);
        Order GetById(int id);
        int GetMaxSequence(int jobId);
    }
}
