/*
 * Account repository contract that adds a lookup by user name to the generic operations.
 */
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IAccountRepository : IRepository<Account>
    {
        Account GetByUserName(string userName);
    }
}
