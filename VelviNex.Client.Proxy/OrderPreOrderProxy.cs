/*
 * POSTs an OrderPreOrder to "api/orderpreorder" and returns the Order the service replies with,
 * deserialized from the response on the inherited Client. No status is checked first.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class OrderPreOrderProxy : BaseProxy, IOrderPreOrderProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public OrderPreOrderProxy(IClientFactory clientFactory,  IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer) : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public Order Save(OrderPreOrder orderPreOrder)
        {
            var request = _requestFactory.CreateRequest("api/orderpreorder", Method.POST, orderPreOrder);
            IRestResponse response = Client.Execute(request);
            // The request and reply types differ: an OrderPreOrder goes in and an Order comes
            // back.
            var result = _responseDeserializer.Deserialize<Order>(response);
            return result;
        }
    }
}
