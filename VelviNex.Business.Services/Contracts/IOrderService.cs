/*
 * Declares the business operations on orders; several take the caller's user name, and info slots
 * are addressed by job id and sequence.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes orders and their info slots.
    /// </summary>
    public interface IOrderService
    {
        IEnumerable<Order> GetByJob(int jobid, string username);
        void Save(Order order, string username);
        /// <summary>
        /// Unlike Save, this also takes a school id and reports its outcome in a ServiceResponse
        /// rather than returning nothing.
        /// </summary>
        ServiceResponse<Order> SaveWithValidation(Order order, string userName, int schoolId);
        List<Order> Save(List<Order> toSave, string username);
        void UpdateWithPreOrder(int jobId, int schoolId, bool refresh = false);
        Order GetPreOrder(int orderId);
        void DeleteByOrderIdAndUsername(Order order, string username);
        void DeleteInfo(int jobId, int sequence);
        Order InsertOrderInfo(int jobId, int sequence, string username);
        Order InsertOrderInfo_v4(int jobId, int sequence, string username);
        int GetMaxSequence(int jobId);
    }
}
