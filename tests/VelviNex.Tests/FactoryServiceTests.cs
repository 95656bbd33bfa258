using System;
using System.Linq;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Facotry.Services;
using Xunit;

namespace VelviNex.Tests
{
    public class FactoryServiceTests
    {
        private static readonly string[] Record =
        {
            "img_0001.jpg", "SK1", "S-77", "Ann", "Lee", "Blue Sky", "Mrs Park", "5", "12", "Hawks", "ANN", "r", "A.2//B//C.x", "ann@example.com", "extra"
        };

        [Fact]
        public void TimestoneRecordBecomesOrderSubjectAndServices()
        {
            var importOrder = new ImportOrderFacotryService().CreateFromRecord(Record);
            var factory = new JobFactoryService();

            var order = factory.CreateOrder(7, 3, 42, importOrder);
            var subject = factory.CreateSubjectData(9, importOrder);
            var services = factory.CreateOrderServices(7, 11, importOrder).ToList();

            Assert.Equal(new object[] { 7, 3, 42, "img_0001.jpg" }, new object[] { order.JobId, order.AccountId, order.RecId, order.ImageName });
            Assert.Equal(new object[] { "A", 2, "B", 1, "C", 0 }, new object[] { order.P1, order.Q1, order.P2, order.Q2, order.P3, order.Q3 });
            Assert.Equal(new[] { "SK1", "S-77", "Ann", "Lee", "Mrs Park", "5", "12", "Hawks", "ann@example.com" },
                new[] { subject.Custom1, subject.StudentId, subject.FirstName, subject.LastName, subject.Teacher, subject.Grade, subject.Homeroom, subject.Custom2, subject.Email });
            Assert.Equal(9, subject.SchoolId);
            Assert.Equal(new[] { "1005:Blue Sky", "1002:1", "1003:ANN" }, services.Select(s => s.ServiceId + ":" + s.ServiceValueText));
            Assert.All(services, s => Assert.Equal(new[] { 7, 11 }, new[] { s.JobId, s.OrderId }));
        }

        [Fact]
        public void ShortRecordThrows()
        {
            Assert.Throws<IndexOutOfRangeException>(() => new ImportOrderFacotryService().CreateFromRecord(Record.Take(13).ToArray()));
        }

        [Fact]
        public void PackagesFillEveryOrderSlotAndLeaveTheRestAlone()
        {
            var order = new Order { P10 = "keep", Q10 = 4 };

            new JobFactoryService().UpdateOrderWithPackages(new ImportOrder { Package = "A//B//C//D//E//F//G//H.3//I" }, order);

            Assert.Equal(new object[] { "G", 1, "H", 3, "I", 1, "keep", 4 }, new object[] { order.P7, order.Q7, order.P8, order.Q8, order.P9, order.Q9, order.P10, order.Q10 });
        }

        [Fact]
        public void OnlyFilledColumnsAndALoneRGiveServices()
        {
            var importOrder = new ImportOrder { Package = "", Retouch = "yes", Background = null, Personalize = "" };

            Assert.Empty(new JobFactoryService().CreateOrderServices(1, 2, importOrder));
            Assert.Throws<NullReferenceException>(() => new JobFactoryService().CreateOrder(1, 1, 1, new ImportOrder()));
        }
    }
}
