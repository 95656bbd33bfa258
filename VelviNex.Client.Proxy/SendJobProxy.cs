/*
 * Triggers processing of a job through a GET with the job id, logs how long the call took and what
 * came back, and returns the body as a string. The base class gets the client factory and a value
 * read from configuration under "dp2ApiBaseUrl" instead of a token factory. Any status other than
 * 200 OK throws with the status and content. A body that cannot be deserialized is logged and the
 * exception is rethrown.
 */
using System;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.Common.Contracts;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SendJobProxy : BaseProxy, ISendJobProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly ILogger _logger;
        private readonly IResponseDeserializer _responseDeserializer;

        public SendJobProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ILogger logger,
            IResponseDeserializer responseDeserializer) : base(clientFactory, Configurator.Instance["dp2ApiBaseUrl"])
        {
            _requestFactory = requestFactory;
            _logger = logger;
            _responseDeserializer = responseDeserializer;
        }

        public string SendJob(int jobId)
        {
            // DateTime.Now is read before and after the call, so the logged duration covers the
            // whole round trip.
            var startTime = DateTime.Now;

            IRestRequest request = _requestFactory.CreateRequest("api/VelviNexIntegration", Method.GET);
            request.AddParameter("id", jobId);

            IRestResponse response = Client.Execute(request);

            var duration = DateTime.Now.Subtract(startTime);
            // The duration is logged as a TimeSpan in its default format.
            _logger.Info($"Send job request took {duration} seconds for job {jobId}.");
            _logger.Info($"Send Job for job id {jobId} returned that status {response.StatusCode} and message {response.Content}");
            
            // The status and content were already logged above, so a failing call leaves a log
            // entry before it throws.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception($"There was an error while trying to process the job {jobId}.  Error Message:  {response.StatusCode}:{response.Content}");
            }

            try
            {
                return _responseDeserializer.Deserialize<string>(response);
            }
            catch (Exception deserializeEx)
            {
                _logger.Error($"Error deserializing {response} (from sendjob) into a string. {deserializeEx.Message}");
                // The bare throw keeps the original exception and stack trace after logging.
                throw;
            }
        }
    }
}
