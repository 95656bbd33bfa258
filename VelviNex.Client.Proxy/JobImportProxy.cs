/*
 * Posts an import request to "api/jobimport" and returns the service's ImportJobReponse. Any
 * exception while the request is built, executed or deserialized is caught and turned into a new
 * error response. As a result, Import returns a value instead of throwing for those failures.
 */
using System;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobImportProxy : BaseProxy,IJobImportProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobImportProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public ImportJobReponse Import(ImportJobRequest importJobRequest)
        {
            // This object is built up front but is returned only from the catch block, so its
            // fields are untouched on success.
            var errorResult = new ImportJobReponse();
            try
            {
                IRestRequest request = _requestFactory.CreateRequest("api/jobimport", Method.POST, importJobRequest);
                IRestResponse response = Client.Execute(request);
                var result = _responseDeserializer.Deserialize<ImportJobReponse>(response);
                return result;
            }
            catch (Exception exception)
            {
                // ErrorCount becomes one more than a freshly built instance holds, because nothing
                // else changes it first.
                errorResult.ErrorCount = errorResult.ErrorCount + 1;
                errorResult.IsErrorMessage = true;
                // ToString keeps the exception type and stack trace in the message, not just the
                // text.
                errorResult.Message = exception.ToString();
                return errorResult;
            }
        }
    }
}
