/*
 * Builds JSON POST requests for any resource path with a fixed date format, adding no
 * Authorization header.
 */
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public class AnnonymousRequestRactory : IAnonymousRequestFactory
    {
        public IRestRequest CreateRequest(string url)
        {
            return new RestRequest
            {
                Method = Method.POST,
                Resource = url,
                RequestFormat = DataFormat.Json,
                DateFormat = "yyyy-MM-ddTHH:mm:ssZ"
            };
        }
    }
}
