using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Lists the job types.
    /// </summary>
    public interface IJobTypeProxyContract
    {
        IEnumerable<JobType> GetAll();
        JobType GetById(int id);
    }
}
