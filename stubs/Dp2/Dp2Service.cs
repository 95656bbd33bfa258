// Stand-in for the lab's dp2 service (dp2ApiBaseUrl), which is not part of this program. It
// answers the two routes the client calls: api/VelviNexIntegration answers a new lab order number
// for the job it is sent, api/Dp2Account answers the account number it is given. The
// bearer header is accepted as sent.
using System;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace VelviNex.Stubs.Dp2
{
    /// <summary>
    /// Serves the dp2 routes on an HttpListener until disposed. Answers are JSON strings.
    /// </summary>
    public class Dp2Service : IDisposable
    {
        private const int FirstOrderNumber = 1001;
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _accountNumber;
        private int _nextOrderNumber = FirstOrderNumber;

        private Dp2Service(string url, string accountNumber)
        {
            _accountNumber = accountNumber;
            _listener.Prefixes.Add(url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public static Dp2Service Start(string url, string accountNumber)
        {
            return new Dp2Service(url, accountNumber);
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Serve(context);
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimEnd('/');
            string answer = null;
            if (path.Equals("/api/VelviNexIntegration", StringComparison.OrdinalIgnoreCase))
            {
                int jobId;
                int.TryParse(request.QueryString["id"], out jobId);
                answer = (_nextOrderNumber++).ToString();
                Console.WriteLine($"Job {jobId} sent: lab order {answer}");
            }
            else if (path.Equals("/api/Dp2Account", StringComparison.OrdinalIgnoreCase))
            {
                answer = _accountNumber;
            }

            var response = context.Response;
            if (answer == null)
            {
                response.StatusCode = (int)HttpStatusCode.NotFound;
            }
            else
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.ToString(answer));
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
