using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads the detail info of a job.
    /// </summary>
    public interface IJobDetailsContract
    {
        JobDetailsInfo GetDetailsInfo(int jobId);
    }
}
