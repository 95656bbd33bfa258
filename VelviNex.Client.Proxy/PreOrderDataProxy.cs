/*
 * Loads pre-order data for one school with a single GET and returns it as a dictionary of lists
 * keyed by int. The status code is not checked; the response goes straight to the deserializer.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class PreOrderDataProxy : BaseProxy, IPreOrderDataProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public PreOrderDataProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public Dictionary<int, List<PreOrderData>> GetPreOrders(int schoolId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/PreOrderData", Method.GET);
            request.AddParameter("schoolId", schoolId);
            IRestResponse response = Client.Execute(request);

            // The dictionary's shape comes straight from the response body; this method does no
            // grouping of its own.
            return _responseDeserializer.Deserialize<Dictionary<int, List<PreOrderData>>>(response);
        }
    }
}
