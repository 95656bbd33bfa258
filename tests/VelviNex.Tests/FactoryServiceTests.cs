/*
 * Tests how JobFactoryService splits an ImportOrder's package text into the P1–P10 and Q1–Q10
 * order slots, and which ImportOrder columns produce order services.
 */
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Facotry.Services;
using Xunit;

namespace VelviNex.Tests
{
    public class FactoryServiceTests
    {
        [Fact]
        public void PackagesFillEveryOrderSlotAndLeaveTheRestAlone()
        {
            var order = new Order { P10 = "keep", Q10 = 4 };

            // Nine packages fill slots 1–9, with "H.3" giving quantity 3 and the rest the default
            // 1; slot 10 keeps "keep" and 4.
            new JobFactoryService().UpdateOrderWithPackages(new ImportOrder { Package = "A//B//C//D//E//F//G//H.3//I" }, order);

            Assert.Equal(new object[] { "G", 1, "H", 3, "I", 1, "keep", 4 }, new object[] { order.P7, order.Q7, order.P8, order.Q8, order.P9, order.Q9, order.P10, order.Q10 });
        }

        [Fact]
        public void OnlyFilledColumnsAndALoneRGiveServices()
        {
            // Retouch "yes" is not a lone "r", so, like the empty and null columns, it yields no
            // service.
            var importOrder = new ImportOrder { Package = "", Retouch = "yes", Background = null, Personalize = "" };

            Assert.Empty(new JobFactoryService().CreateOrderServices(1, 2, importOrder));
        }
    }
}
