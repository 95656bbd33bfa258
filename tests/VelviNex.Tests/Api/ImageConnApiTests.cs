/*
 * Lists the price sheets through the proxy and expects exactly two, matched in order on id, studio
 * and name as the host's data file supplies them.
 */
using System.Linq;
using VelviNex.Client.Contracts;
using Xunit;

namespace VelviNex.Tests.Api
{
    /// <summary>
    /// Price sheets come from the ImageConn stand-in's data file, ImageConn.json.
    /// </summary>
    public class ImageConnApiTests
    {
        [Fact]
        public void ListingPriceSheetsGivesThoseOfTheSignedInAccountsStudio()
        {
            using (var api = new ApiHost())
            {
                // Each sheet is flattened to "id studio name", so a wrong order, a missing sheet
                // or an extra one fails the comparison.
                Assert.Equal(new[] { "10 1 Fall Underclass", "11 1 Youth Sports" },
                    api.Proxy<IImageConnPriceSheetProxyContract>().GetForAccount().Select(p => p.PriceSheetID + " " + p.StudioID + " " + p.PriceSheetName));
            }
        }
    }
}
