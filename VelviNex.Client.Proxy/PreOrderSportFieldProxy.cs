/*
 * Reads the list of pre-order job fields with one GET that takes no parameters. The response is
 * deserialized as an enumerable of PreOrderJobField without checking the status code.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class PreOrderSportFieldProxy : BaseProxy, IPreOrderSportFieldContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public PreOrderSportFieldProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public IEnumerable<PreOrderJobField> GetFidlds()
        {
            IRestRequest request = _requestFactory.CreateRequest("api/PreOrderSportField", Method.GET);
            IRestResponse response = Client.Execute(request);

            // No filter is passed, so every field the server returns comes back.
            return _responseDeserializer.Deserialize<IEnumerable<PreOrderJobField>>(response);
        }
    }
}
