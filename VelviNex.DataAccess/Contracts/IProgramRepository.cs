/*
 * Program repository contract that adds a query for the programs belonging to one account.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IProgramRepository : IRepository<Program>
    {
        IEnumerable<Program> GetForAccount(int accountId);
    }
}
