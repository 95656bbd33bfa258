using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads and saves the image folders of a job.
    /// </summary>
    public interface IFolderProxyContract
    {
        List<Folder> GetForJob(int jobId);
        void Save(Folder toSave);
    }
}
