/*
 * Looks up Account entities through the shared repository base and adds a lookup by user name.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class AccountRepository :  RepositoryBase<Account>, IAccountRepository
    {
        public AccountRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        public Account GetByUserName(string userName)
        {
            // The predicate compares UserName with userName; how many matches and the no-match
            // result are decided by the base Get.
            return Get(a => a.UserName.Equals(userName));
        }
        
    }
}
