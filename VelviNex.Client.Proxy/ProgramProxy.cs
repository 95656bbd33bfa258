/*
 * Manages Program records with a single resource. GET with an id returns one program, GET without
 * one returns the account's list, and save and delete send the id in the path. No method checks
 * the response status.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class ProgramProxy : BaseProxy, IProgramProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;

        public ProgramProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public void Delete(Program program)
        {
            // The id goes in the URL path, not as a parameter, and the response is ignored.
            IRestRequest request = _requestFactory.CreateRequest($"api/program/{program.ProgramId}", Method.DELETE);
            Client.Execute(request);
        }

        public Program Get(int programId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/program", Method.GET);
            // Passing an id as a parameter picks one program from the same endpoint that
            // GetForAccount calls without one.
            request.AddParameter("id", programId);

            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<Program>(response);
        }

        public IEnumerable<Program> GetForAccount()
        {
            IRestRequest request = _requestFactory.CreateRequest("api/program", Method.GET);

            IRestResponse response = Client.Execute(request);

            // The response is deserialized as a List and returned through the IEnumerable
            // signature.
            return _responseDeserializer.Deserialize<List<Program>>(response);
        }

        public void Save(Program program)
        {
            // A ProgramId above zero is updated with PUT at its own path; zero or a negative id is
            // created with POST. Nothing is returned, so a newly assigned id is not passed back to
            // the caller.
            if (program.ProgramId > 0)
            {
                IRestRequest updateRequest = _requestFactory.CreateRequest($"api/program/{program.ProgramId}", Method.PUT, program);
                Client.Execute(updateRequest);
            }
            else
            {
                IRestRequest request = _requestFactory.CreateRequest("api/program", Method.POST, program);

                Client.Execute(request);
            }
        }
    }
}
