namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Signs in and reads the signed-in user's account number.
    /// </summary>
    public interface IAuthenticationProxyContract
    {
        bool Login(string userName, string password);
        string GetAccountNumber();
    }
}
