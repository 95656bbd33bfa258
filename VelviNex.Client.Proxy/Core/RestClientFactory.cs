/*
 * Creates one RestClient on the first call and returns that same instance afterwards, whatever
 * baseUrl later calls pass.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public class RestClientFactory : IClientFactory
    {
        private IRestClient _restClient;

        public IRestClient Create(string baseUrl)
        {
            return _restClient ?? (_restClient = new RestClient(baseUrl));
        }
    }
}
