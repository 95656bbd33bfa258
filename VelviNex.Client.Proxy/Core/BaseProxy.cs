/*
 * Holds the REST client that derived proxies use, created from a base URL given by the caller or
 * read from the apiBaseUrl configuration entry.
 */
using VelviNex.Core.Common.Configuration;
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public class BaseProxy
    {
        protected IRestClient Client;
        protected string BaseUrl;

        public BaseProxy(IClientFactory clineFactory, ITokenFactory tokenFactory) : this(clineFactory,
            Configurator.Instance["apiBaseUrl"])
        {
        }

        public BaseProxy(IClientFactory clineFactory, string baseUrl)
        {
            BaseUrl = baseUrl;
            // Derived proxies call Client directly in their methods, so it has to be assigned here
            // during construction.
            Client = clineFactory.Create(BaseUrl);
        }
    }
}
