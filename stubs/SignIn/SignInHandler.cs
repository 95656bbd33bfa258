// Stand-in for the sign-in (token) service that the VelviNex API sits behind: the real one is not
// part of this program. It answers POST /Token for the user name and password pairs it is given,
// keeps the tokens it issues in memory, and lets through only requests that carry one of them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace VelviNex.Stubs.SignIn
{
    /// <summary>
    /// Issues bearer tokens on POST /Token (form fields username, password, grant_type=password)
    /// and checks the bearer token of every other request, naming the request principal after the
    /// signed-in user.
    /// </summary>
    public class SignInHandler : DelegatingHandler
    {
        private static readonly TimeSpan Lifetime = TimeSpan.FromDays(1);
        private readonly IDictionary<string, string> _passwords;
        private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> _tokens = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

        public SignInHandler(IDictionary<string, string> passwords)
        {
            _passwords = passwords;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.Method == HttpMethod.Post && request.RequestUri.AbsolutePath.Equals("/Token", StringComparison.OrdinalIgnoreCase))
            {
                return await SignIn(request);
            }

            var authorization = request.Headers.Authorization;
            Tuple<string, DateTime> user;
            if (authorization == null || authorization.Scheme != "Bearer" || authorization.Parameter == null
                || !_tokens.TryGetValue(authorization.Parameter, out user) || user.Item2 < DateTime.UtcNow)
            {
                return request.CreateErrorResponse(HttpStatusCode.Unauthorized, "Authorization has been denied for this request.");
            }

            request.GetRequestContext().Principal = new GenericPrincipal(new GenericIdentity(user.Item1, "Bearer"), new string[0]);
            return await base.SendAsync(request, cancellationToken);
        }

        private async Task<HttpResponseMessage> SignIn(HttpRequestMessage request)
        {
            var form = request.Content == null ? null : await request.Content.ReadAsFormDataAsync();
            var userName = form?["username"];
            string password;
            if (form?["grant_type"] != "password" || userName == null || !_passwords.TryGetValue(userName, out password) || password != form["password"])
            {
                return request.CreateResponse(HttpStatusCode.BadRequest, new Dictionary<string, string>
                {
                    { "error", "invalid_grant" },
                    { "error_description", "The user name or password is incorrect." }
                });
            }

            var issued = DateTime.UtcNow;
            var accessToken = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            _tokens[accessToken] = Tuple.Create(userName, issued + Lifetime);
            return request.CreateResponse(HttpStatusCode.OK, new Dictionary<string, object>
            {
                { "access_token", accessToken },
                { "token_type", "bearer" },
                { "expires_in", (int)Lifetime.TotalSeconds },
                { "userName", userName },
                { ".issued", issued.ToString("R") },
                { ".expires", (issued + Lifetime).ToString("R") }
            });
        }
    }
}
