/*
 * Runs subject searches against the api/subjectsearch endpoints with authenticated GET requests on
 * the shared client and returns the deserialized result lists. SearchJob filters by job, school,
 * names and record id, and SearchSchool sends the same filters without the job id. Both read
 * searchRequest's fields after building the request, so a null searchRequest throws before
 * anything is sent.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SubjectSearchProxy : BaseProxy, ISubjectSearchContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public SubjectSearchProxy(IClientFactory clientFactory, IRequestFactory requestFactory,
            ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest)
        {
            // Building the request reads the stored token, so this throws when no valid sign-in
            // exists.
            var request = _requestFactory.CreateRequest("api/subjectsearch/job", Method.GET);
            request.AddParameter("jobId", searchRequest.JobId);
            request.AddParameter("schoolId", searchRequest.SchoolId);
            request.AddParameter("lastName", searchRequest.LastName);
            request.AddParameter("firstName", searchRequest.FirstName);
            // RecId is sent under the lower-case name recid.
            request.AddParameter("recid", searchRequest.RecId);

            var response = Client.Execute(request);

            // The result comes straight from the deserializer; the response status is not checked
            // here.
            return _responseDeserializer.Deserialize<IEnumerable<SubjectSearchInfo>>(response);
        }

        public IEnumerable<SubjectSearchInfo> SearchSchool(SubjectSearchRequest searchRequest)
        {
            // Sends the same query as SearchJob without jobId, scoping the search to one school.
            var request = _requestFactory.CreateRequest("api/subjectsearch/school", Method.GET);
            request.AddParameter("schoolId", searchRequest.SchoolId);
            request.AddParameter("lastName", searchRequest.LastName);
            request.AddParameter("firstName", searchRequest.FirstName);
            request.AddParameter("recid", searchRequest.RecId);

            var response = Client.Execute(request);

            return _responseDeserializer.Deserialize<IEnumerable<SubjectSearchInfo>>(response);
        }
    }
}
