/*
 * Contract for building REST requests; RestRequestFactory adds a bearer token in every
 * CreateRequest overload but not in CreateAnonymousRequest.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public interface IRequestFactory
    {
        IRestRequest CreateAnonymousRequest(string url, Method method);
        IRestRequest CreateRequest(string url);
        IRestRequest CreateRequest(string url, Method method);
        IRestRequest CreateRequest(string url, Method method, object body);
    }
}
