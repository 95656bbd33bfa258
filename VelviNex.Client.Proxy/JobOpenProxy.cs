/*
 * Manages whether a job is open through the "api/jobopen" endpoints. IsOpen and the private Get
 * both GET a JobOpen by id, each from its own path. Open POSTs the record, throws on any status
 * other than 200 OK, and then re-reads the job with Get, so the caller receives what the server
 * returns rather than the object it sent. Close sends a GET and expects 204 No Content.
 */
using System;
using System.Linq.Expressions;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobOpenProxy : BaseProxy, IJobOpenProxy
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobOpenProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        /// <summary>
        /// This method is private and is reached only from Open, after a successful POST.
        /// </summary>
        private JobOpen Get(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobopen", Method.GET);
            request.AddParameter("id",id);
            IRestResponse response = Client.Execute(request);
            JobOpen jobOpenResult = _responseDeserializer.Deserialize<JobOpen>(response);
          
            return jobOpenResult;
        }

        public JobOpen IsOpen(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobopen/isopen", Method.GET);
            request.AddParameter("id", id);
            IRestResponse response = Client.Execute(request);
            JobOpen jobOpenResult = _responseDeserializer.Deserialize<JobOpen>(response);

            return jobOpenResult;
        }

        public JobOpen Open(JobOpen jobOpen)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobopen/open",Method.POST, jobOpen);           
            IRestResponse response = Client.Execute(request);
            // Only 200 passes. A 201 or 204 from the service would also throw here, with the
            // StatusDescription in the message.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(string.Format("There was an error while trying to open the job {0}.  Message:  {1}", jobOpen.JobId, response.StatusDescription));
            }
            // This is a second round trip keyed by jobOpen.JobId, so the value returned is the
            // server's copy for that job.
            return Get(jobOpen.JobId);
        }

        public void Close(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobopen/close", Method.GET);
            request.AddParameter("id", id);
            IRestResponse response = Client.Execute(request);
            // Close expects exactly 204, unlike Open, which expects 200; a 200 reply here throws.
            if (response.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception(string.Format("There was an error while trying to close the job {0}.  Message:  {1}", id, response.StatusDescription));
            }
        }
    }
}
