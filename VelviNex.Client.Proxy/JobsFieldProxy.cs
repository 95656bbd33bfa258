/*
 * Reads and saves a job's fields through "api/jobsfield". GetForJob returns the stored JobsField
 * records for an id, and GetList returns JobFieldInfo records from the getlist path. Save picks
 * the HTTP method from the field's id and returns the id the service replies with.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobsFieldProxy : BaseProxy, IJobsFieldProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobsFieldProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public List<JobsField> GetForJob(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobsfield", Method.GET);
            request.AddParameter("id", id);
            IRestResponse response = Client.Execute(request);
            List<JobsField> jobsFieldResult = _responseDeserializer.Deserialize<List<JobsField>>(response);

            return jobsFieldResult;
        }

        public IEnumerable<JobFieldInfo> GetList(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/jobsfield/getlist", Method.GET);
            request.AddParameter("id", id);
            IRestResponse response = Client.Execute(request);
            var jobFieldInfos = _responseDeserializer.Deserialize<List<JobFieldInfo>>(response);
            return jobFieldInfos;
        }

        public int Save(JobsField thisJobsField)
        {
            var method = Method.PUT;
            // Only an id of exactly zero is POSTed as new; any other value, negative ones
            // included, goes as a PUT. For example, JobFieldId 0 gives POST and 15 gives PUT.
            if (thisJobsField.JobFieldId == 0)
                method = Method.POST;
            IRestRequest request = _requestFactory.CreateRequest("api/jobsfield", method, thisJobsField);
            IRestResponse response = Client.Execute(request);
            var jobsFieldResult = _responseDeserializer.Deserialize<JobsField>(response);
            // Only the returned id reaches the caller, and thisJobsField keeps JobFieldId 0 after
            // a create. Saving the same object again therefore POSTs again unless the caller
            // copies the id back first.
            return jobsFieldResult.JobFieldId;
        }
    }
}
