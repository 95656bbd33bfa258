/*
 * Tests the order-service endpoints through an ApiHost whose repositories are Moq mocks.
 * SetUpServices backs GetMany with three in-memory rows, so any filter expression the services
 * build is actually evaluated, and each test then adds the setups it needs. The first test checks
 * reads by order, by description and together with the order's subject. The second checks saves
 * and deletes, and counts commits on the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Moq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class OrderServiceApiTests
    {
        /// <summary>
        /// Returns the mock so each test can add setups and verifications. GetMany compiles the
        /// predicate it receives and runs it over the fixed rows: a filter on order 40 yields rows
        /// 1 and 2, and a filter on order 41 yields row 3.
        /// </summary>
        private static Mock<IOrderServiceRepository> SetUpServices(ApiHost api)
        {
            // All three rows are under job 5. Two share order 40, which the description lookups
            // and deletes below run against.
            var all = new List<OrderService>
            {
                new OrderService { JobOrderServicesId = 1, JobId = 5, OrderId = 40, ServiceId = 1005 },
                new OrderService { JobOrderServicesId = 2, JobId = 5, OrderId = 40, ServiceId = 1002 },
                new OrderService { JobOrderServicesId = 3, JobId = 5, OrderId = 41, ServiceId = 1008 }
            };
            var services = api.Mock<IOrderServiceRepository>();
            services.Setup(r => r.GetMany(It.IsAny<Expression<Func<OrderService, bool>>>())).Returns<Expression<Func<OrderService, bool>>>(w => all.Where(w.Compile()).ToList());
            return services;
        }

        [Fact]
        public void ServicesOfAnOrderAreReadAlsoWithItsSubject()
        {
            using (var api = new ApiHost())
            {
                var services = SetUpServices(api);
                services.Setup(r => r.GetByOrderId(40)).Returns(new[] { new OrderServiceInfo { OrderId = 40, ServiceDesc = "Green Screen" } });
                api.Mock<IOrderRepository>().Setup(r => r.GetById(40)).Returns(new Order { OrderId = 40, RecId = 12 });
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetById(12)).Returns(new SubjectData { SubjectInfoId = 12, LastName = "Lee" });
                var proxy = api.Proxy<IOrderServiceProxyContract>();

                // By description, the order-40 row with ServiceId 1002 (key 2) is expected back,
                // and null when the description matches no row of that order.
                Assert.Equal(new[] { 1, 2 }, proxy.Get(40).Select(s => s.JobOrderServicesId));
                Assert.Equal(2, proxy.Get(40, "Facial _Retouching").JobOrderServicesId);
                Assert.Null(proxy.Get(40, "_Spray"));
                Assert.Equal("Green Screen", proxy.GetOrderServices(40).Single().ServiceDesc);

                // The subject is reached through the order: order 40 carries RecId 12, the only id
                // the subject mock answers for.
                var withSubject = api.Proxy<IOrderSubjectDataContract>().GetOrderSubjectDataWithPreOrder(40, 9, 12);
                Assert.Equal(new object[] { 40, "Lee", "Green Screen" }, new object[] { withSubject.Order.OrderId, withSubject.SubjectData.LastName, withSubject.OrderServices.Single().ServiceDesc });
            }
        }

        [Fact]
        public void ServicesAreSavedAndDeletedByDescriptionListAndOrder()
        {
            using (var api = new ApiHost())
            {
                var services = SetUpServices(api);
                Expression<Func<OrderService, bool>> removed = null;
                // The expression delete is captured rather than verified, so its predicate can be
                // run against sample rows below.
                services.Setup(r => r.Delete(It.IsAny<Expression<Func<OrderService, bool>>>())).Callback<Expression<Func<OrderService, bool>>>(w => removed = w);
                var proxy = api.Proxy<IOrderServiceProxyContract>();

                // Expected to become one Add for job 5 and order 41 with ServiceId 1005 and value
                // text "Yes".
                proxy.SaveForDescription("Green Screen", "Yes", 5, 41);
                proxy.Save(new List<OrderService> { new OrderService { OrderId = 42, ServiceId = 1002 }, new OrderService { OrderId = 42, ServiceId = 1008 } });
                proxy.Delete(new List<OrderService> { new OrderService { JobOrderServicesId = 7 }, new OrderService { JobOrderServicesId = 8 } });
                // Delete(43) is checked through the captured predicate, which must accept order 43
                // and reject order 40.
                proxy.Delete(43);
                // Against order 40, "Facial _Retouching" resolves to row 2, while "_Spray" matches
                // no row.
                proxy.DeleteForDescription("Facial _Retouching", 5, 40);
                proxy.DeleteForDescription("_Spray", 5, 40);

                services.Verify(r => r.Add(It.Is<OrderService>(s => s.JobId == 5 && s.OrderId == 41 && s.ServiceId == 1005 && s.ServiceValueText == "Yes")));
                services.Verify(r => r.AddRange(It.Is<IEnumerable<OrderService>>(l => l.Count() == 2 && l.All(s => s.OrderId == 42))));
                services.Verify(r => r.Delete(7L));
                services.Verify(r => r.Delete(8L));
                Assert.True(removed.Compile()(new OrderService { OrderId = 43 }));
                Assert.False(removed.Compile()(new OrderService { OrderId = 40 }));
                services.Verify(r => r.Delete(2L));
                // Exactly three id deletes: 7 and 8 from the list and 2 from the first
                // description. The unmatched description adds none.
                services.Verify(r => r.Delete(It.IsAny<long>()), Times.Exactly(3));
                // Six commits in total over the six mutating calls. The total alone does not show
                // which call made each commit.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(6));
            }
        }
    }
}
