/*
 * Builds JSON RestSharp requests with a fixed date format. Every CreateRequest overload adds an
 * Authorization header holding the bearer token from the token factory, while
 * CreateAnonymousRequest adds none. Because TokenFactory.GetToken throws when no valid token is
 * stored, authenticated requests can only be built after a successful sign-in.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public class RestRequestFactory : IRequestFactory
    {
        private readonly ITokenFactory _tokenFatory;

        public RestRequestFactory(ITokenFactory tokenFactory)
        {
            _tokenFatory = tokenFactory;
        }

        /// <summary>
        /// Same settings as the authenticated overloads, but the caller chooses the method and no
        /// token is read, so this works before sign-in.
        /// </summary>
        public IRestRequest CreateAnonymousRequest(string url, Method method)
        {
            return new RestRequest
            {
                Method = method,
                Resource = url,
                RequestFormat = DataFormat.Json,
                DateFormat = "yyyy-MM-ddTHH:mm:ssZ"
            };
        }

        /// <summary>
        /// Defaults to GET; otherwise it matches the two-argument overload.
        /// </summary>
        public IRestRequest CreateRequest(string url)
        {
            // The token is read each time a request is built and copied into the header as a
            // string, so a request built just before expiry keeps its old header.
            var request = new RestRequest
            {
                Method = Method.GET,
                Resource = url,
                RequestFormat = DataFormat.Json,
                DateFormat = "yyyy-MM-ddTHH:mm:ssZ"
            }.AddParameter("Authorization", "Bearer " + _tokenFatory.GetToken().AccessToken,
                ParameterType.HttpHeader);

            return request;
        }

        public IRestRequest CreateRequest(string url, Method method)
        {
            var request = new RestRequest
            {
                Method = method,
                Resource = url,
                RequestFormat = DataFormat.Json,
                DateFormat = "yyyy-MM-ddTHH:mm:ssZ"
            }.AddParameter("Authorization", "Bearer " + _tokenFatory.GetToken().AccessToken,
                ParameterType.HttpHeader);

            return request;
        }

        /// <summary>
        /// Goes through the two-argument overload, so the body request gets the same header;
        /// AddBody serializes the body according to the request's JSON format.
        /// </summary>
        public IRestRequest CreateRequest(string url, Method method, object body)
        {
            var request = CreateRequest(url, method).AddBody(body);
            return request;
        }
    }
}
