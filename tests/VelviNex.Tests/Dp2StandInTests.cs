/*
 * Starts Dp2Service on a free loopback port with account "D2-77", points dp2ApiBaseUrl at it, and
 * checks through the ApiHost proxies that SendJob returns numeric lab order numbers and that the
 * account lookup returns the configured account.
 */
using System.Net;
using System.Net.Sockets;
using VelviNex.Client.Contracts;
using VelviNex.Core.Common.Configuration;
using VelviNex.Stubs.Dp2;
using VelviNex.Tests.Api;
using Xunit;

namespace VelviNex.Tests
{
    public class Dp2StandInTests
    {
        [Fact]
        public void SentJobAnswersALabOrderNumberAndAccountIsTheConfiguredOne()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped so Dp2Service can bind
            // that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();

            using (var lab = Dp2Service.Start(url, "D2-77"))
            using (var api = new ApiHost())
            {
                // Configurator.Instance is shared, so the API side reads this URL when the sends
                // below are made.
                Configurator.Instance["dp2ApiBaseUrl"] = url;

                var first = api.Proxy<ISendJobProxyContract>().SendJob(42);
                var second = api.Proxy<ISendJobProxyContract>().SendJob(43);

                int orderId;
                Assert.True(int.TryParse(first, out orderId));
                // Consecutive sends must return consecutive order numbers.
                Assert.Equal((orderId + 1).ToString(), second);
                Assert.Equal("D2-77", api.Proxy<IDp2AccountProxyContract>().Get(42));
            }
        }
    }
}
