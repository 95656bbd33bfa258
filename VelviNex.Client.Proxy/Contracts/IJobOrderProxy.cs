using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and copies the order entry of a job.
    /// </summary>
    public interface IJobOrderProxy
    {
        JobOrderInfo GetJobOrderInfo(int id, int? orderSeq, int filter, int filterSet);
        void Save(JobOrderInfo jobOrderInfo);
        void CopyLast(int jobId, int orderId, int seq);
    }
}
