/*
 * Program repository that adds an account filter on top of the generic operations.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class ProgramRepository : RepositoryBase<Program>, IProgramRepository
    {
        public ProgramRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        { }

        public IEnumerable<Program> GetForAccount(int accountId)
        {
            // The predicate is handed to the base GetMany, so it returns every program whose
            // AccountId equals the argument.
            return GetMany(p => p.AccountId.Equals(accountId));
        }
    }
}
