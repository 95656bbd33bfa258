/*
 * Sends pre-order requests: one saves a PreOrder with POST, the other asks whether a password is
 * already in use. Both results are read from the response body, and neither method checks the
 * status code.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class PreOrderProxy : BaseProxy, IPreOrderProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public PreOrderProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public PreOrder Save(PreOrder preorder)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/PreOrder", Method.POST, preorder);
            IRestResponse response = Client.Execute(request);

            // Returns the PreOrder as the server sends it back, not the object that was passed in.
            return _responseDeserializer.Deserialize<PreOrder>(response);
        }

        public bool IsDuplicatePassword(string password)
        {
            // The password string itself is the POST body, and the answer is read as a boolean.
            IRestRequest request = _requestFactory.CreateRequest("api/PreOrder/DuplicatePassword", Method.POST, password);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<bool>(response);
        }
    }
}
