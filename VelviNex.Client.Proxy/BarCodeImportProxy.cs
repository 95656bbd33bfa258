/*
 * Wraps one REST call: the request factory builds a POST carrying the import payload, the
 * inherited client executes it, and the reply is reduced to a single message string that decides
 * success.
 */
using System;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    // ReSharper disable once InconsistentNaming
    public class BarCodeImportProxy : BaseProxy, IBarCodeImportProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        /// <summary>
        /// The client and token factories go to the base class, which provides the Client used by
        /// Import.
        /// </summary>
        public BarCodeImportProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        /// <summary>
        /// Posts the import; a failed request or an answer that does not start with "OK:" is thrown
        /// to the caller.
        /// </summary>
        public void Import(BarCodeImportRequest barCodeImportRequest)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/barcodeimport", Method.POST, barCodeImportRequest);
            var response = Client.Execute(request);
            // On a 200, the text comes from the deserialized body and may be null. Otherwise
            // RestSharp's error message wins, with the HTTP status description as fallback: a 404
            // with no transport error yields its status text.
            var message = response.StatusCode == HttpStatusCode.OK ? _responseDeserializer.Deserialize<BarCodeImportResponse>(response)?.Message : response.ErrorMessage ?? response.StatusDescription;
            if (message == null || !message.StartsWith("OK:"))
            {
                // The message is included even when it is null, so the caller still sees the job
                // id.
                throw new Exception(string.Format("There was an error while trying to import the barcodes for job {0}.  Message:  {1}", barCodeImportRequest.JobId, message));
            }
        }
    }
}
