/*
 * Fetches a string for one job from the Dp2Account endpoint. Unlike most proxies here, it gives
 * the base class a base URL read from configuration under "dp2ApiBaseUrl" rather than a token
 * factory. Get sends a GET with a jobID parameter and deserializes the body as a string.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Configuration;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class Dp2AccountProxy : BaseProxy,IDp2AccountProxyContract
    {        
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public Dp2AccountProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, Configurator.Instance["dp2ApiBaseUrl"])
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }
        public string Get(int jobID)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/Dp2Account",Method.GET);
            // The parameter name is spelled "jobID" here, while other proxies use "jobid" or "id".
            request.AddParameter("jobID", jobID);
            IRestResponse response = Client.Execute(request);
            string result = _responseDeserializer.Deserialize<string>(response);
            return result;
        }
    }
}
