/*
 * Fetches the read-only details of one job and turns failed replies into exceptions before it
 * deserializes anything. GetDetailsInfo checks the transport outcome first and the HTTP status
 * second. Only a reply that is neither timed out nor a 500 reaches the deserializer.
 */
using System;
using System.Data;
using System.Net;
using Newtonsoft.Json;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobDetailProxy : BaseProxy, IJobDetailsContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobDetailProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public JobDetailsInfo GetDetailsInfo(int jobId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobdetailinfo", Method.GET);
            request.AddParameter("jobid", jobId);
            IRestResponse response = Client.Execute(request);
            // ResponseStatus reports the transport outcome, not the HTTP code, so a timeout is
            // caught here even though no status code came back.
            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                throw new Exception(string.Format("Timed out trying to get job details for job id {0} !", jobId));
            }
            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                if (!string.IsNullOrEmpty(response.Content))
                {
                    // The anonymous object is only a shape template for DeserializeAnonymousType,
                    // which reads Message and ExceptionMessage from the JSON body. Only
                    // ExceptionMessage is raised, as a DataException. For example,
                    // {"Message":"x","ExceptionMessage":"Job 5 missing"} throws DataException("Job
                    // 5 missing").
                    var errorType = new { Message = "", ExceptionMessage = "" };
                    var resultObject = JsonConvert.DeserializeAnonymousType(response.Content, errorType);
                    throw new DataException(resultObject.ExceptionMessage);
                }
                // Reached on a 500 with no content.
                throw new Exception(string.Format("There was an error while trying to retreive job id {0}!", jobId));
            }
            // Status codes other than 500, such as 404, are not checked here and go straight to
            // the deserializer.
            JobDetailsInfo jobInfo = _responseDeserializer.Deserialize<JobDetailsInfo>(response);

            return jobInfo;
        }
    }
}
