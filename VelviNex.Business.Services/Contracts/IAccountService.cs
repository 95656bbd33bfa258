using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Looks up accounts by user name.
    /// </summary>
    public interface IAccountService
    {
        Account GetByUserName(string userName);
    }
}
