/*
 * Job operations the client calls: most take a job id or the whole Job, while GetForAccount takes
 * no argument and lists jobs as a collection.
 */
using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and deletes jobs and adds images to them.
    /// </summary>
    public interface IJobProxyContract
    {
        void Delete(Job currentJob);
        Job Get(int jobId);
        IEnumerable<Job> GetForAccount();
        /// <summary>
        /// Takes the whole job, not only a name.
        /// </summary>
        bool IsNameUnique(Job currentJob);
        int Save(Job currentJob);
        void AddImages(Job currentJob, int baseSequence, List<string> imagesNeedingOrders, bool imageAreFullSiz);
        Job BadRequest(int jobId);
        JobDetailReport GetJobDetailReport(int jobId);
    }
}
