/*
 * Reads and saves a school's fields. A single field is created or updated depending on its id, and
 * a list is posted in one request. Every method returns what the server sends back.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SchoolFieldProxy : BaseProxy, ISchoolFieldProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public SchoolFieldProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }


        public List<SchoolField> GetForSchool(int schoolId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/SchoolField");

            // The school id is sent under the name "id".
            request.AddParameter("id", schoolId);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<List<SchoolField>>(response);
        }


        /// <summary>
        /// The whole list goes in one POST, and the fields returned by the server replace the
        /// caller's list.
        /// </summary>
        public List<VelviNex.Entities.SchoolField> Save(List<VelviNex.Entities.SchoolField> schoolFields)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/schoolField/postList", Method.POST, schoolFields);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<List<SchoolField>>(response);
        }

        public int Save(VelviNex.Entities.SchoolField thisSchoolField)
        {
            //Check to see if it is a new schoolField or an exiting one then execute the correct method
            //Post or Put
            Method action = Method.PUT;
            // Only an id of exactly 0 counts as new; any other value, including a negative one, is
            // sent with PUT.
            if (thisSchoolField.SchoolFieldId == 0)
            {
                action = Method.POST;
            }

            IRestRequest request = _requestFactory.CreateRequest("api/schoolField", action, thisSchoolField);

            IRestResponse response = Client.Execute(request);

            // The parameter is reassigned to the server's copy, so the returned id is the
            // server's, including a newly assigned one after a POST.
            thisSchoolField = _responseDeserializer.Deserialize<VelviNex.Entities.SchoolField>(response);

            return thisSchoolField.SchoolFieldId;
        }
    }
}
