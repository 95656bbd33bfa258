using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the programs of the signed-in account.
    /// </summary>
    public interface IProgramService
    {
        Program Get(int programId);
        IEnumerable<Program> GetForAccount(string username);
        void Save(Program program, string username);
        void Delete(int programId, string username);
    }
}
