using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads and saves the fields of a job.
    /// </summary>
    public interface IJobsFieldProxyContract
    {
        List<JobsField> GetForJob(int id);
        IEnumerable<JobFieldInfo> GetList(int id);
        int Save(JobsField thisJobsField);
    }
}
