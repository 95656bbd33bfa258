using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the jobs of the signed-in account.
    /// </summary>
    public interface IJobService
    {
        void Save(Job value, string username);
        bool IsUnique(string name, string username);
        IEnumerable<Job> GetForAccount(string username);
        Job Get(int jobId, string username);
        void Delete(int id, string username);
        void AddImages(AddImagesInfo addImagesInfo);
        JobDetailReport GetJobDetailReport(int jobId);
    }
}
