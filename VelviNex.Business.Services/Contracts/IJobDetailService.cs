using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads a job with its orders, folders, fields and subjects.
    /// </summary>
    public interface IJobDetailService
    {
        JobDetailsInfo GetJobDetails(int jobId);
    }
}
