/*
 * Contract that turns a base URL into a REST client; RestClientFactory hands back one cached
 * client.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public interface IClientFactory
    {
        IRestClient Create(string baseUrl);
    }
}
