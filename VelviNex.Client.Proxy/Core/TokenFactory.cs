/*
 * Signs users in against the /Token endpoint and keeps the resulting token in a static field
 * shared by every instance. GetToken(userName, password) posts the credentials, the configured
 * client id and the password grant type as form parameters, and it stores the deserialized token
 * only on HTTP 200. The parameterless GetToken then hands out that stored token while the
 * validator accepts it and throws AccessViolationException otherwise. The sign-in therefore has to
 * run before any authenticated request is built.
 */
using System;
using System.Net;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.Common.Contracts;

namespace VelviNex.Client.Proxy.Core
{
    public class TokenFactory : ITokenFactory
    {
        /// <summary>
        /// Static, so a sign-in through any TokenFactory instance makes the token visible to all
        /// instances.
        /// </summary>
        private static Token _token;
        private readonly IClientFactory _clientFactory;
        private readonly IAnonymousRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;
        private readonly ITokenValidator _tokenValidator;
        private readonly string _apiClientId;
        private readonly string _baseUrl;
        private readonly ILogger _logger;

        public TokenFactory(IClientFactory clientFactory, IAnonymousRequestFactory requestFactory,
            IResponseDeserializer responseDeserializer, ITokenValidator tokenValidator,
            ILogger logger)
        {
            _clientFactory = clientFactory;
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
            _tokenValidator = tokenValidator;
            _logger = logger;

            // Both settings are read once here, so this instance does not pick up later
            // configuration changes.
            _apiClientId = Configurator.Instance["apiClientId"];
            _baseUrl = Configurator.Instance["apiBaseUrl"];
        }

        public Token GetToken()
        {
            // TokenValidator.Validate returns false for null, so this throws before sign-in, after
            // a failed sign-in and once the token has expired.
            if (_tokenValidator.Validate(_token))
            {
                return _token;
            }
            
            throw new AccessViolationException("You don't have access or your session has timed out.  Please try logging in again.");
        }

        public Token GetToken(string userName, string password)
        {
            var client = _clientFactory.Create(_baseUrl);
            // The anonymous request supplies POST, the JSON format and the date format; Resource
            // is then set to /Token explicitly.
            var request = _requestFactory.CreateRequest("/Token");
            request.Resource = "/Token";
            request.AddParameter("username", userName);
            request.AddParameter("password", password);
            request.AddParameter("clientid", _apiClientId);
            request.AddParameter("grant_type", "password");

            // Execute is synchronous, so the calling thread waits until the server answers.
            var response = client.Execute(request);

            _logger.Info(string.Format("Login Status: {0}", response.StatusCode));

            // A failed sign-in drops the stored token, so it returns null.
            _token = null;
            // Only a 200 response is deserialized; for example, a 400 for a wrong password leaves
            // _token null, so later GetToken() calls throw.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                _token = _responseDeserializer.Deserialize<Token>(response);
                _logger.Debug("Access token received.");
            }

            return _token;
        }
    }
}
