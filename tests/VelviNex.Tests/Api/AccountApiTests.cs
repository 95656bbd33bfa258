/*
 * Signs in through the client's authentication proxy against a live ApiHost. It checks the account
 * number the API returns, that a wrong password is refused, and that requests with no token or an
 * unissued token are answered 401.
 */
using System.Net;
using RestSharp;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class AccountApiTests
    {
        [Fact]
        public void SignedInUserGetsTheAccountNumberOfTheirAccount()
        {
            using (var api = new ApiHost())
            {
                // A-100 is the account number of the GetByUserName double that ApiHost sets up for
                // its user.
                Assert.Equal("A-100", api.Proxy<IAuthenticationProxyContract>().GetAccountNumber());
            }
        }

        [Fact]
        public void WrongPasswordFailsAndRequestsWithoutAValidTokenAreRefused()
        {
            using (var api = new ApiHost())
            {
                // Login answers false rather than throwing. The host has already signed in with
                // the right password.
                Assert.False(api.Proxy<IAuthenticationProxyContract>().Login(ApiHost.UserName, "wrong"));

                var client = new RestClient(api.Url);
                Assert.Equal(HttpStatusCode.Unauthorized, client.Execute(new RestRequest("api/VelvinexAccount")).StatusCode);
                // A bearer token the sign-in handler never issued is refused just like a missing
                // one.
                var forged = new RestRequest("api/VelvinexAccount").AddHeader("Authorization", "Bearer forged");
                Assert.Equal(HttpStatusCode.Unauthorized, client.Execute(forged).StatusCode);
            }
        }
    }
}
