using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads and saves the current order of a job, with its subject and services.
    /// </summary>
    public interface IJobOrderService
    {
        JobOrderInfo GetOrder(int jobId, int? orderSeq, int filter, int filterSet);
        void SaveOrder(JobOrderInfo jobOrderInfo);
        void SlateOrder(int jobId, int orderId, int schoolId);
        JobOrderInfo FilterBy(int jobId, int? orderId, string filterby);
        void CopyLast(int jobId, int orderId, int seq);
    }
}
