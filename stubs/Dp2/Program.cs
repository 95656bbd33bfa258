// Stand-in for the lab's dp2 service (dp2ApiBaseUrl), which is not part of this program.
using System;
using System.Configuration;
using System.Threading;

namespace VelviNex.Stubs.Dp2
{
    /// <summary>
    /// Serves the dp2 stand-in at the URL and with the account number in App.config.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var url = ConfigurationManager.AppSettings["ListenUrl"] ?? "http://127.0.0.1:5090/";
            var accountNumber = ConfigurationManager.AppSettings["AccountNumber"];

            using (Dp2Service.Start(url, accountNumber))
            {
                Console.WriteLine("dp2 stand-in listening on " + url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
