/*
 * Reads, saves and copies job order data through "api/joborder". GetJobOrderInfo sends its
 * arguments as request parameters. Save POSTs the whole JobOrderInfo, and CopyLast sends a PUT
 * whose arguments are written into the address. Both writes return nothing and throw unless the
 * reply is 204 No Content.
 */
using System;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobOrderProxy : BaseProxy, IJobOrderProxy
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobOrderProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public JobOrderInfo GetJobOrderInfo(int id, int? orderSeq, int filter, int filterSet)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/joborder", Method.GET);
            request.AddParameter("id", id);
            // orderSeq is optional. When it is null the parameter is left out entirely rather than
            // sent empty, so the request carries only id, filter and filterSet.
            if (orderSeq != null)
                request.AddParameter("orderSeq", orderSeq.Value);
            request.AddParameter("filter", filter);
            request.AddParameter("filterSet", filterSet);

            IRestResponse response = Client.Execute(request);
            JobOrderInfo jobOrderInfoResult = _responseDeserializer.Deserialize<JobOrderInfo>(response);
          
            return jobOrderInfoResult;
        }

        public void Save(JobOrderInfo jobOrderInfo)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/joborder", Method.POST, jobOrderInfo);
            IRestResponse response = Client.Execute(request);
            // Any code other than 204, including 200, throws. The message includes the job id and
            // the reply's StatusDescription.
            if (response.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception(string.Format("There was an error while trying to save the job {0}.  Message:  {1}", jobOrderInfo.JobId, response.StatusDescription));
            }
        }

        public void CopyLast(int jobId, int orderId, int seq)
        {
            // Unlike the other methods, this one formats its arguments into the address as a query
            // string. For example, jobId 12, orderId 3 and seq 1 give
            // "api/joborder/copylast/?jobid=12&orderId=3&seq=1".
            string address = string.Format("api/joborder/copylast/?jobid={0}&orderId={1}&seq={2}", jobId, orderId,seq);
            IRestRequest request = _requestFactory.CreateRequest(address, Method.PUT);
            IRestResponse response = Client.Execute(request);
            if (response.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception(string.Format("There was an error while trying to copying the job {0}.  Message:  {1}", jobId, response.StatusDescription));
            }
        }
    }
}
