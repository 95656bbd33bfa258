/*
 * Bridges an HttpListener to the Web API pipeline: each request received on the URL prefix is
 * copied into an HttpRequestMessage, sent through an HttpMessageInvoker wrapping the HttpServer,
 * and its answer copied back to the listener response. The constructor starts listening and the
 * accept loop at once; Dispose closes the listener, ending that loop, then disposes the invoker.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace VelviNex.Api.Core
{
    /// <summary>
    /// Hands each request an HttpListener receives to the Web API server and writes its answer
    /// back.
    /// </summary>
    public class ListenerHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly HttpMessageInvoker _server;

        public ListenerHost(string url, HttpServer server)
        {
            _server = new HttpMessageInvoker(server);
            _listener.Prefixes.Add(url);
            _listener.Start();
            // Runs the accept loop on the thread pool so the constructor returns as soon as
            // listening starts.
            Task.Run(Listen);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Only a failure that comes after the listener has stopped ends the loop quietly;
                // any other exception leaves Listen.
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                // Each request is served on its own task without awaiting it, so a slow request
                // does not hold up the next accept.
                var _ = Task.Run(() => Serve(context));
            }
        }

        private async Task Serve(HttpListenerContext context)
        {
            var response = context.Response;
            var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
            try
            {
                var body = new MemoryStream();
                // The whole body is buffered in memory and handed on as byte array content.
                context.Request.InputStream.CopyTo(body);
                request.Content = new ByteArrayContent(body.ToArray());
                foreach (string name in context.Request.Headers)
                {
                    var values = context.Request.Headers.GetValues(name);
                    // Headers such as Content-Type are refused by the request's header collection
                    // and belong on the content, so they go there instead.
                    if (!request.Headers.TryAddWithoutValidation(name, values))
                        request.Content.Headers.TryAddWithoutValidation(name, values);
                }

                using (var answer = await _server.SendAsync(request, CancellationToken.None))
                {
                    response.StatusCode = (int)answer.StatusCode;
                    foreach (var header in answer.Headers)
                        response.Headers.Add(header.Key, string.Join(",", header.Value));
                    if (answer.Content != null)
                    {
                        var bytes = await answer.Content.ReadAsByteArrayAsync();
                        if (answer.Content.Headers.ContentType != null)
                            response.ContentType = answer.Content.Headers.ContentType.ToString();
                        response.ContentLength64 = bytes.Length;
                        response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception)
            {
                response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }
            // Runs after the catch, so even a failed request is closed and answered.
            response.Close();
            // Ends the request's dependency scope, and with it the database context.
            request.DisposeRequestResources();
            request.Dispose();
        }

        public void Dispose()
        {
            _listener.Close();
            _server.Dispose();
        }
    }
}
