using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Opens, closes and checks the open state of jobs.
    /// </summary>
    public interface IJobOpenProxy
    {
        JobOpen IsOpen(int id);
        JobOpen Open(JobOpen jobOpen);
        void Close(int id);
    }
}
