/*
 * Contract for getting the stored token, or a new one by signing in with a user name and password.
 */
namespace VelviNex.Client.Proxy.Core
{
    public interface ITokenFactory
    {
        Token GetToken();
        Token GetToken(string userName, string password);
    }
}
