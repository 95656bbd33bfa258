using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Opens and closes jobs and tells whether a job is open.
    /// </summary>
    public interface IJobOpenService
    {
        JobOpen Get(int jobId);
        JobOpen IsOpen(int jobId);
        JobOpen Open(JobOpen jobOpen);
        void Close(int id);
    }
}
