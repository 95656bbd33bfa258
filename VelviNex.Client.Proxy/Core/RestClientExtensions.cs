/*
 * Wraps RestSharp's callback-based ExecuteAsync in a Task so callers can await the response. A
 * response that carries an ErrorException faults the task, and any other response, HTTP error
 * statuses included, completes it with the response.
 */
using System;
using System.Threading.Tasks;
using RestSharp;

namespace VelviNex.Client.Proxy.Core
{
    public static class RestClientExtensions
    {
        public static Task<IRestResponse> ExecuteTaskAsync(this RestClient client, RestRequest request)
        {
            if (client == null)
            {
                throw new NullReferenceException();
            }

            var tcs = new TaskCompletionSource<IRestResponse>();
            client.ExecuteAsync(request, response =>
            {
                // The Try variants return false instead of throwing if the task has already been
                // completed.
                if (response.ErrorException != null)
                {
                    tcs.TrySetException(response.ErrorException);
                }

                else
                {
                    tcs.TrySetResult(response);
                }
            });
            return tcs.Task;
        }
    }
}
