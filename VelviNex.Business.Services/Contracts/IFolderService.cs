using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads and saves a job's folders for the signed-in account.
    /// </summary>
    public interface IFolderService
    {
        List<Folder> GetByJob(int jobid, string username);
        void Save(Folder toSave, string username);
    }
}
