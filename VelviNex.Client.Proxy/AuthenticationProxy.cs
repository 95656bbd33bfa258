/*
 * Handles sign-in and the account lookup for the client. Login asks the token factory for a token
 * with the given credentials and treats any non-null token as success; any exception is logged and
 * reported as failure. GetAccountNumber builds a request through the request factory, runs it on
 * the inherited Client and reads the number from the deserialized Account.
 */
using System;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Contracts;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class AuthenticationProxy : BaseProxy, IAuthenticationProxyContract
    {
        private readonly ITokenFactory _tokenFactory;
        private readonly ILogger _logger;
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        /// <summary>
        /// The token factory is passed to the base class and also kept here, because Login calls it
        /// directly.
        /// </summary>
        public AuthenticationProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory, 
            ITokenFactory tokenFactory, 
            IResponseDeserializer responseDeserializer,
            ILogger logger)
            : base(clientFactory, tokenFactory)
        {
            _tokenFactory = tokenFactory;
            _logger = logger;
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public bool Login(string userName, string password)
        {
            bool loginSuccessful;

            try
            {
                // A null token and a thrown exception both give false, so the two cases can only
                // be told apart through the log.
                loginSuccessful = (_tokenFactory.GetToken(userName, password) != null);
            }
            catch(Exception ex)
            {
                loginSuccessful = false;
                _logger.Error(ex);
            }

            return loginSuccessful;
        }

        public string GetAccountNumber()
        {
            // No HTTP method is passed, so the verb is whatever this CreateRequest overload
            // chooses.
            IRestRequest request = _requestFactory.CreateRequest("api/VelvinexAccount");
            IRestResponse response = Client.Execute(request);
            Account accountResult = _responseDeserializer.Deserialize<Account>(response);          
            return accountResult.AccountNumber;
        }
    }
}
