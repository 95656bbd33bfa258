/*
 * Program operations the client calls; GetForAccount fills the program choices of the event job
 * details dialog, and Save returns nothing.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and deletes programs.
    /// </summary>
    public interface IProgramProxyContract
    {
        void Delete(Program program);
        Program Get(int programId);
        IEnumerable<Program> GetForAccount();
        void Save(Program program);
    }
}
