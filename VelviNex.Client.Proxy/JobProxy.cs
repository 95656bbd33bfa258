/*
 * Performs the main job operations against "api/job" and related paths: lookup by id or for the
 * account, the name-uniqueness check, save, delete, adding images and the job detail report. Each
 * method builds a request through the request factory, runs it on the inherited Client and, where
 * a value is needed, deserializes the reply. None of the methods checks the HTTP status before it
 * deserializes or returns.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobProxy : BaseProxy, IJobProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public void Delete(Job currentJob)
        {
            // Only the job's id is sent, as a parameter. The reply is deserialized as a Job, but
            // the result is not returned.
            IRestRequest request = _requestFactory.CreateRequest("api/job",Method.DELETE);
            request.AddParameter("id", currentJob.JobId);
            IRestResponse response = Client.Execute(request);
            var job = _responseDeserializer.Deserialize<Job>(response);
        }

        public Job Get(int jobId)
        {
            // Get and GetForAccount share the GET "api/job" path and differ only in whether an id
            // parameter is sent.
            IRestRequest request = _requestFactory.CreateRequest("api/job", Method.GET);
            request.AddParameter("id", jobId);
            IRestResponse response = Client.Execute(request);
            Job jobResult = _responseDeserializer.Deserialize<Job>(response);

            return jobResult;
        }

        public IEnumerable<Job> GetForAccount()
        {
            IRestRequest request = _requestFactory.CreateRequest("api/job", Method.GET);
            IRestResponse response = Client.Execute(request);
            return  _responseDeserializer.Deserialize<List<Job>>(response);
        }

        public bool IsNameUnique(Job currentJob)
        {
            // The whole job is POSTed so the uniqueness check has the job's data, and the reply is
            // read as a bool.
            IRestRequest request = _requestFactory.CreateRequest("api/jobNameUniqueness", Method.POST, currentJob);
            IRestResponse response = Client.Execute(request);
            var isUnique = _responseDeserializer.Deserialize<bool>(response);
            return isUnique;
        }

        public int Save(Job currentJob)
        {
            // The same POST is used for new and existing jobs. Only the id of the returned Job
            // reaches the caller, and currentJob is not updated.
            IRestRequest request = _requestFactory.CreateRequest("api/job", Method.POST, currentJob);
            IRestResponse response = Client.Execute(request);
            var validatedJob = _responseDeserializer.Deserialize<Job>(response);
            return validatedJob.JobId;
        }

        public void AddImages(Job currentJob,int baseSequence, List<string> imagesNeedingOrders, bool imageAreFullSiz)
        {
            // The job id, base sequence, image names and full-size flag travel together as the PUT
            // body.
            var info = new AddImagesInfo();
            info.BaseSequence = baseSequence;
            info.ImagesNeedingOrders = imagesNeedingOrders;
            info.JobId = currentJob.JobId;
            info.ImagesAreFullSize = imageAreFullSiz;

            var request = _requestFactory.CreateRequest("api/job/addimages", Method.PUT, info);
            // The response is neither read nor returned.
            Client.Execute(request);
        }

        public Job BadRequest(int jobId)
        {
            // No HTTP method is passed, as in GetAccountNumber, so the verb is left to this
            // CreateRequest overload.
            IRestRequest request = _requestFactory.CreateRequest("api/job/badrequest");
            request.AddParameter("id", jobId);
            IRestResponse response = Client.Execute(request);
            Job jobResult = _responseDeserializer.Deserialize<Job>(response);

            return jobResult;
        }

        public JobDetailReport GetJobDetailReport(int jobId)
        {
            // The report is fetched by job id from its own path and returned as deserialized.
            IRestRequest request = _requestFactory.CreateRequest("api/job/jobdetailreport", Method.GET);
            request.AddParameter("id", jobId);
            IRestResponse response = Client.Execute(request);
            JobDetailReport jobResult = _responseDeserializer.Deserialize<JobDetailReport>(response);
            return jobResult;
        }
    }
}
