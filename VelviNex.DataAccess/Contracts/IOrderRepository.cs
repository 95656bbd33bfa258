/*
 * Order repository contract that extends generic CRUD with operations keyed by job id plus a
 * sequence or order id. It covers inserting and deleting order info at a sequence, image previews
 * and service lists, slating an order for a school, applying pre-order data, copying the last
 * order, and reading the highest sequence for a job.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.DataAccess.Contracts
{
    public interface IOrderRepository : IRepository<Order>
    {
        void DeleteOrderInfo(int jobId, int sequence);
        Order InsertOrderInfo(int jobId, int sequenceStop);
        Order InsertOrderInfo_v4(int jobId, int sequenceStop);
        IEnumerable<OrderImagePreview> GetImagePreviews(int jobId, int seq, int filter, int filterSet);
        IEnumerable<JobOrderServiceInfo> GetOrderServices(int jobId, int orderId);
        OrderInfo GetByJobOrderSeq(int jobId, int? orderSeq, int filter, int filterSet);
        void Slate(int jobId, int orderId, int schoolId);
        void UpdateWithPreOrder(int jobId, int schoolId, bool refresh = false);
        void CopyLast(int jobId, int orderId, int seq);
        int GetMaxSequence(int jobId);
    }
}
