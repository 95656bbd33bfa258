using Newtonsoft.Json;
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    /// <summary>
    /// Reads the JSON body of a response with Json.NET.
    /// </summary>
    public class ResponseDeserializer : IResponseDeserializer
    {
        public T Deserialize<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}
