/*
 * Contract for checking whether a token is still valid and whether it is past half its lifetime.
 */
namespace VelviNex.Client.Proxy.Core
{
    public interface ITokenValidator
    {
        bool Validate(Token token);
        bool IsHalfLife(Token token);
    }
}
