using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the fields of a job.
    /// </summary>
    public interface IJobsFieldService
    {
        void DeleteByJob(int id);
        IEnumerable<JobFieldInfo> GetFieldList(int jobId);
        IEnumerable<JobsField> GetByJobId(int id, string username);
        void Save(JobsField value, string username);
    }
}
