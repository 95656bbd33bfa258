/*
 * Gives the client access to the api/subjectdata endpoints. Each method builds an authenticated
 * request through the request factory, runs it synchronously on the client inherited from
 * BaseProxy and, except Delete, deserializes the response. Save picks POST or PUT depending on
 * whether the record already has an id. Every call needs a valid signed-in token, because building
 * the request throws otherwise.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SubjectDataProxy : BaseProxy, ISubjectDataProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public SubjectDataProxy(IClientFactory clientFactory, IRequestFactory requestFactory,
            ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer) : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public void Delete(SubjectData subjectData)
        {
            var request = _requestFactory.CreateRequest("api/subjectdata", Method.DELETE);
            // Only the SubjectInfoId is sent, under the name id; the rest of the object is not
            // used.
            request.AddParameter("id", subjectData.SubjectInfoId);
            Client.Execute(request);
        }

        /// <summary>
        /// velvinexId is sent under the name subjectDataId, together with schoolId, as query
        /// parameters of a GET request.
        /// </summary>
        public SubjectData Get(int velvinexId, int schoolId)
        {
            var request = _requestFactory.CreateRequest("api/subjectdata");
            request.AddParameter("subjectDataId", velvinexId);
            request.AddParameter("schoolId", schoolId);

            var response = Client.Execute(request);

            return _responseDeserializer.Deserialize<SubjectData>(response);
        }

        /// <summary>
        /// The school id travels as the id query parameter, and the response is read as a list of
        /// records.
        /// </summary>
        public IEnumerable<SubjectData> GetForSchool(int schoolId)
        {
            var request = _requestFactory.CreateRequest("api/subjectdata/getbyschoolid");
            request.AddParameter("id", schoolId);

            var response = Client.Execute(request);

            return _responseDeserializer.Deserialize<List<SubjectData>>(response);
        }

        public SubjectData Save(SubjectData subjectData)
        {
            var method = Method.POST;
            // An id above zero marks an existing record, which is updated with PUT, while zero or
            // a negative id creates a record with POST; for example, SubjectInfoId 42 sends PUT
            // and 0 sends POST.
            if (subjectData.SubjectInfoId > 0)
            {
                method = Method.PUT;
            }

            // The body overload serializes the whole entity as the JSON request body.
            var request = _requestFactory.CreateRequest("api/subjectdata", method, subjectData);
            var response = Client.Execute(request);

            // The method returns the object deserialized from the response, not the argument it
            // was given.
            subjectData = _responseDeserializer.Deserialize<SubjectData>(response);

            return subjectData;
        }
    }
}
