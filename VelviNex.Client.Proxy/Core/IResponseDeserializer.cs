/*
 * Contract for turning a REST response into a typed object, used by TokenFactory and the proxies.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public interface IResponseDeserializer
    {
        T Deserialize<T>(IRestResponse response);
    }
}
