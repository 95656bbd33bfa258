using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    /// <summary>
    /// Price sheets come from the ImageConn stand-in's data file, ImageConn.json.
    /// </summary>
    public class ImageConnApiTests
    {
        private static string[] PriceSheetsOf(ApiHost api, string accountNumber)
        {
            api.Mock<IAccountRepository>().Setup(r => r.GetByUserName(ApiHost.UserName)).Returns(new Account { AccountId = 3, UserName = ApiHost.UserName, AccountNumber = accountNumber });
            return api.Proxy<IImageConnPriceSheetProxyContract>().GetForAccount().Select(p => p.PriceSheetID + " " + p.StudioID + " " + p.PriceSheetName).ToArray();
        }

        [Fact]
        public void ListingPriceSheetsGivesThoseOfTheSignedInAccountsStudio()
        {
            using (var api = new ApiHost())
            {
                Assert.Equal(new[] { "10 1 Fall Underclass", "11 1 Youth Sports" }, PriceSheetsOf(api, "A-100"));
            }
        }
    }
}
