/*
 * Slates an order's image for a school by PUTting the Order to "api/orderimage/slate" with the
 * school id in the query string. The reply is read as a ServiceResponse that wraps a SlateOrder.
 * An invalid response becomes a DataException carrying the service's message, and a valid one
 * yields its Value.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;
using System.Data;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Proxy
{
    public class OrderImageProxy : BaseProxy, IOrderImageProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public OrderImageProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public SlateOrder SlateImage(int schoolId, Order order)
        {
            // For example, schoolId 40 gives the address "api/orderimage/slate?id=40", with the
            // Order as the body.
            var request = _requestFactory.CreateRequest(string.Format("api/orderimage/slate?id={0}",schoolId), Method.PUT, order);
            var response = Client.Execute(request);
            var serviceResponse = _responseDeserializer.Deserialize<ServiceResponse<SlateOrder>>(response);
            // The check uses the wrapper's IsValid flag, not the HTTP status code.
            if (!serviceResponse.IsValid)
            {
                throw new DataException(serviceResponse.Message);
            }
            return serviceResponse.Value;
        }
    }
}
