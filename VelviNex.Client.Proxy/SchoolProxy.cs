/*
 * Saves, lists, fetches and deletes School records. Updates address the school by id in the path,
 * while get and delete pass the id as a parameter. GetForAccount can ask the server to filter for
 * pre-order schools. No method checks the status code.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SchoolProxy : BaseProxy, ISchoolProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public SchoolProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }


        public int Save(School school)
        {
            //Check to see if it is a new school or an exiting one then execute the correct method

            if (school.SchoolId > 0) //Put
            {
                IRestRequest request = _requestFactory.CreateRequest($"api/school/{school.SchoolId}", Method.PUT, school);
                IRestResponse response = Client.Execute(request);

                // The PUT response is deserialized but not used, and the caller's own SchoolId is
                // returned.
                _responseDeserializer.Deserialize<School>(response);

                return school.SchoolId;
            }
            else //Post
            {
                IRestRequest request = _requestFactory.CreateRequest("api/school", Method.POST, school);
                IRestResponse response = Client.Execute(request);
                // A new school's id is taken from the server's response, since the one sent was
                // not above zero.
                school = _responseDeserializer.Deserialize<School>(response);

                return school.SchoolId;
            }
        }

        public IEnumerable<School> GetForAccount(bool isPreOrderFilterEnabled = false)
        {
            string url = "api/school";
            // The flag is added only when true, so the default call and an explicit false send the
            // same request.
            if (isPreOrderFilterEnabled)
            {
                url += "?isPreOrderFilterEnabled=true";
            }
            IRestRequest request = _requestFactory.CreateRequest(url, Method.GET);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<List<School>>(response);
        }


        public School Get(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/school", Method.GET);
            request.AddParameter("id", id);

            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<School>(response);
        }

        public void Delete(VelviNex.Entities.School school)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/school", Method.DELETE);
            // Only the id is sent; nothing else on the school object is used.
            request.AddParameter("id", school.SchoolId);

            Client.Execute(request);
        }
    }
}
