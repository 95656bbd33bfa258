/*
 * Repository contract for job field records that adds a read-only listing of the fields belonging
 * to one job.
 */
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System.Collections.Generic;

namespace VelviNex.DataAccess.Contracts
{
    public interface IJobsFieldRepository : IRepository<JobsField>
    {
        IEnumerable<JobFieldInfo> GetJobFieldList(int jobId);
    }
}
