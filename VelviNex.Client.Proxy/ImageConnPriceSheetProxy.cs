/*
 * Fetches the current account's price sheets from the ImageConn integration endpoint, as
 * PriceSheet objects from the ImageConn.Entities namespace. GetForAccount takes no arguments and
 * sends no parameters. It runs a GET on the inherited Client and returns the deserialized list.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Contracts;
using ImageConn.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class ImageConnPriceSheetProxy : BaseProxy, IImageConnPriceSheetProxyContract
    {
        private readonly ITokenFactory _tokenFactory;
        private readonly ILogger _logger;
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        /// <summary>
        /// The token factory goes to the base class and is also stored, together with the logger.
        /// GetForAccount itself uses only the request factory and the deserializer.
        /// </summary>
        public ImageConnPriceSheetProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer,
            ILogger logger)
            : base(clientFactory, tokenFactory)
        {
            _tokenFactory = tokenFactory;
            _logger = logger;
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public List<PriceSheet> GetForAccount()
        {
            // The action name is part of the path, so no parameter is needed to select it.
            IRestRequest request = _requestFactory.CreateRequest("api/ImageConnIntegration/GetForAccount", Method.GET);
            IRestResponse response = Client.Execute(request);
            var data = _responseDeserializer.Deserialize<List<PriceSheet>>(response);
            return data;
        }
    }
}
