/*
 * Contract for building requests that carry no bearer token, used by TokenFactory for sign-in.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public interface IAnonymousRequestFactory
    {
        IRestRequest CreateRequest(string url);
    }
}
