using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads the job types.
    /// </summary>
    public interface IJobTypeService
    {
        JobType Get(int id);
        IEnumerable<JobType> GetAll();
    }
}
