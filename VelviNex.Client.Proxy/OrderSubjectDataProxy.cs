/*
 * Fetches one read-only OrderSubjectDataWithPreOrder with a single GET. The order, school and
 * subject-data ids go as query parameters, and the response is deserialized straight into the
 * result with no status check.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class OrderSubjectDataProxy : BaseProxy, IOrderSubjectDataContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public OrderSubjectDataProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public OrderSubjectDataWithPreOrder GetOrderSubjectDataWithPreOrder(int orderId, int schoolId, int subjectDataId)
        {
            // The interpolated string has no placeholders, so the path is fixed and all three ids
            // travel as parameters.
            IRestRequest request = _requestFactory.CreateRequest($"api/OrderSubject", Method.GET);
            request.AddParameter("orderId", orderId);
            request.AddParameter("schoolId", schoolId);
            request.AddParameter("subjectDataId", subjectDataId);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<OrderSubjectDataWithPreOrder>(response);
        }
    }
}
