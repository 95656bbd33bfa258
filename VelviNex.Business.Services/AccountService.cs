/*
 * Resolves a user name to its Account by handing the name to the injected account repository and
 * returning whatever it finds, with no checks of its own.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class AccountService : IAccountService
    {
        private readonly IAccountRepository _accountRepository;

        public AccountService(IAccountRepository accountRepository)
        {
            _accountRepository = accountRepository;
        }

        public Account GetByUserName(string userName)
        {
            return _accountRepository.GetByUserName(userName);
        }
    }
}
