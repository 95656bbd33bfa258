/*
 * Posts a pre-order sports job after checking its input on the client. The argument must be
 * non-null and must carry a PreOrder and at least one field. Only a 204 No Content reply counts as
 * success; any other status throws, and the message names the school.
 */
using System;
using System.Linq;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class PreOrderSportsJobProxy : BaseProxy, IPreOrderSportsJobContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public PreOrderSportsJobProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public void Save(PreOrderSportsJobInfo preOrderSportsJobInfo)
        {
            // All three checks run before any request, so invalid input never reaches the server.
            if (preOrderSportsJobInfo == null)
            {
                throw new ArgumentNullException("preOrderSportsJobInfo");
            }

            if (preOrderSportsJobInfo.PreOrder == null)
            {
                throw new ArgumentException("PrOrder information is required.");
            }

            // A null field list and an empty one are rejected alike.
            if (preOrderSportsJobInfo.Fields == null || !preOrderSportsJobInfo.Fields.Any())
            {
                throw new ArgumentException("PrOrder Sports fields information is required.");
            }

            IRestRequest request = _requestFactory.CreateRequest("api/preordersportsjob/post", Method.POST,
                preOrderSportsJobInfo);
            IRestResponse response = Client.Execute(request);

            // A 200 with a body also counts as failure here, because only 204 passes.
            if (response.StatusCode != HttpStatusCode.NoContent)
            {
                // The message uses StatusDescription, not the response content.
                throw new Exception(
                    $"There was an error while trying to save the Preorder sports job for the school {preOrderSportsJobInfo.PreOrder.SchoolName}.  Message:  " +
                    response.StatusDescription);
            }
        }
    }
}
