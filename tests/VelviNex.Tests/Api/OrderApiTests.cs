/*
 * Tests the order services: single and batch saves, reads by job and id, deletes, validated saves,
 * image slot insert and delete, slating, and pre-order saves. SetUpOrders backs the order
 * repository with a list and makes each commit give new orders the key 81, so ids a call returns
 * show whether it read them after committing. Across the tests, new orders take account 3 whatever
 * account they claim. Writes to an order stored under account 4 are skipped, and repository
 * failures surface as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
    public class OrderApiTests
    {
        /// <summary>
        /// An order double that adds instances as they are and
        /// gives a new order the key 81 when the unit of work commits.
        /// </summary>
        private static Mock<IOrderRepository> SetUpOrders(ApiHost api, params Order[] stored)
        {
            var orders = api.Mock<IOrderRepository>();
            // Copying into a list lets orders added during a test show up in later Get, GetById
            // and GetMany calls.
            var all = stored.ToList();
            orders.Setup(r => r.Add(It.IsAny<Order>())).Returns<Order>(o => { all.Add(o); return o; });
            // A commit gives every order still at id 0 the key 81, so two uncommitted new orders
            // would both get 81.
            api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Callback(() => all.Where(o => o.OrderId == 0).ToList().ForEach(o => o.OrderId = 81));
            orders.Setup(r => r.GetMany(It.IsAny<Expression<Func<Order, bool>>>())).Returns<Expression<Func<Order, bool>>>(w => all.Where(w.Compile()).ToList());
            orders.Setup(r => r.Get(It.IsAny<Expression<Func<Order, bool>>>())).Returns<Expression<Func<Order, bool>>>(w => all.FirstOrDefault(w.Compile()));
            orders.Setup(r => r.GetById(It.IsAny<long>())).Returns<long>(id => all.FirstOrDefault(o => o.OrderId == id));
            return orders;
        }

        [Fact]
        public void OrdersAreSavedForTheSignedInAccountOnly()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api, new Order { OrderId = 40, AccountId = 3 }, new Order { OrderId = 41, AccountId = 4 });
                var proxy = api.Proxy<IOrderProxyContract>();

                // A new order is added under account 3 and returns 81, which exists only after the
                // commit.
                Assert.Equal(81, proxy.Save(new Order { JobId = 5, Sequence = 1 }));
                Assert.Equal(40, proxy.Save(new Order { OrderId = 40, AccountId = 3, Q1 = 2 }));
                // Order 41 is stored under account 4. Save still returns 41 but writes nothing,
                // even when the request claims account 3.
                Assert.Equal(41, proxy.Save(new Order { OrderId = 41, AccountId = 4 }));
                Assert.Equal(41, proxy.Save(new Order { OrderId = 41, AccountId = 3 }));

                orders.Verify(r => r.Add(It.Is<Order>(o => o.JobId == 5 && o.AccountId == 3)));
                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 40 && o.Q1 == 2)));
                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 41)), Times.Never());
            }
        }

        [Fact]
        public void OrdersOfAJobAreReadInSequenceLookedUpAndDeleted()
        {
            using (var api = new ApiHost())
            {
                var doomed = new Order { OrderId = 1, JobId = 5, AccountId = 3, Sequence = 2 };
                var orders = SetUpOrders(api, doomed, new Order { OrderId = 2, JobId = 5, AccountId = 3, Sequence = 1 },
                    new Order { OrderId = 3, JobId = 5, AccountId = 4 }, new Order { OrderId = 4, JobId = 6, AccountId = 3 });
                var proxy = api.Proxy<IOrderProxyContract>();

                // Only account 3's job-5 orders are returned, sorted by sequence: order 2
                // (sequence 1) before order 1 (sequence 2).
                Assert.Equal(new[] { 2, 1 }, proxy.GetByJob(5).Select(o => o.OrderId));
                Assert.Equal(6, proxy.GetById(4).JobId);
                // Only the first delete reaches the repository. Order 3 is stored under account 4,
                // so claiming either account does not delete it.
                proxy.Delete(new Order { OrderId = 1, AccountId = 3 });
                proxy.Delete(new Order { OrderId = 3, AccountId = 4 });
                proxy.Delete(new Order { OrderId = 3, AccountId = 3 });

                // The stored instance is deleted, not the request object.
                orders.Verify(r => r.Delete(doomed));
                orders.Verify(r => r.Delete(It.IsAny<Order>()), Times.Once());
            }
        }

        [Fact]
        public void SaveRangeAddsTheOrdersToTheSignedInAccount()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api);

                // The second order claims account 4 but is still saved under account 3. Both
                // orders are returned.
                var saved = api.Proxy<IOrderProxyContract>().Save(new List<Order> { new Order { JobId = 5 }, new Order { JobId = 5, AccountId = 4 } });

                Assert.Equal(2, saved.Count);
                orders.Verify(r => r.AddRange(It.Is<IEnumerable<Order>>(l => l.Count() == 2 && l.All(o => o.AccountId == 3))));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit());
            }
        }

        [Fact]
        public void SaveWithValidationNeedsTheSubjectInTheSchoolAndTheAccountsOrder()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api, new Order { OrderId = 41, AccountId = 4 });
                // Subject 12 belongs to school 9, which validation compares against the school
                // argument.
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetById(12)).Returns(new SubjectData { SubjectInfoId = 12, SchoolId = 9 });
                var proxy = api.Proxy<IOrderProxyContract>();

                // School 9 matches, so the order is added under account 3 and gets 81.
                Assert.Equal(81, proxy.SaveWithValidation(new Order { RecId = 12, JobId = 5 }, 9));
                // School 8 does not match, so a DataException naming the subject's id 12 is
                // thrown.
                Assert.Contains("Velvinex Id 12", Assert.Throws<DataException>(() => proxy.SaveWithValidation(new Order { RecId = 12 }, 8)).Message);
                // Existing order 41 is stored under account 4 and is refused whatever account the
                // request claims.
                Assert.Equal("Invalid order or the logged in account", Assert.Throws<DataException>(() => proxy.SaveWithValidation(new Order { OrderId = 41, AccountId = 4, RecId = 12 }, 9)).Message);
                Assert.Equal("Invalid order or the logged in account", Assert.Throws<DataException>(() => proxy.SaveWithValidation(new Order { OrderId = 41, AccountId = 3, RecId = 12 }, 9)).Message);

                // Only the first validated save wrote anything.
                orders.Verify(r => r.Add(It.Is<Order>(o => o.AccountId == 3)), Times.Once());
                orders.Verify(r => r.Update(It.IsAny<Order>()), Times.Never());
            }
        }

        [Fact]
        public void ImageSlotIsInsertedAndDeletedAndAFailedDeleteThrows()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api);
                // The inserted order comes back without an account, but the proxy result carries
                // account 3.
                orders.Setup(r => r.InsertOrderInfo_v4(5, 7)).Returns(new Order { OrderId = 80, JobId = 5, Sequence = 7 });
                orders.Setup(r => r.DeleteOrderInfo(5, 8)).Throws(new InvalidOperationException("slot busy"));
                var proxy = api.Proxy<IOrderProxyContract>();

                var inserted = proxy.InsertInfo(5, 7);
                proxy.DeleteInfo(5, 7);

                Assert.Equal(new[] { 80, 7, 3 }, new[] { inserted.OrderId, inserted.Sequence, inserted.AccountId });
                orders.Verify(r => r.DeleteOrderInfo(5, 7));
                // The repository's "slot busy" text is carried in the Exception the client sees.
                Assert.Contains("slot busy", Assert.Throws<Exception>(() => proxy.DeleteInfo(5, 8)).Message);
            }
        }

        [Fact]
        public void ImageImportReadsTheMaxSequenceAndPreOrdersAreMergedIntoTheJob()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api);
                orders.Setup(r => r.GetMaxSequence(5)).Returns(12);
                var proxy = api.Proxy<IOrderProxyContract>();

                Assert.Equal(12, proxy.GetMaxSequence(5));
                // Merging pre-orders passes the job's id and school and the flag through
                // unchanged, then commits.
                proxy.UpdateWithPreOrder(new Job { JobId = 5, SchoolId = 9 }, true);

                orders.Verify(r => r.UpdateWithPreOrder(5, 9, true));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit());
            }
        }

        [Fact]
        public void SlateClearsThePackagesAndLinksANewSlateSubject()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api);
                SubjectData subject = null;
                api.Mock<ISubjectDataRepository>().Setup(r => r.Add(It.IsAny<SubjectData>())).Returns<SubjectData>(s => subject = s);
                // This replaces the commit set up by SetUpOrders, and it reads the captured
                // subject, so the subject must be added before any commit. Its key becomes 66.
                api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Callback(() => subject.SubjectInfoId = 66);
                Expression<Func<OrderService, bool>> removed = null;
                api.Mock<IOrderServiceRepository>().Setup(r => r.Delete(It.IsAny<Expression<Func<OrderService, bool>>>())).Callback<Expression<Func<OrderService, bool>>>(w => removed = w);

                // Order 40 carries two packages before being slated.
                var slate = api.Proxy<IOrderImageProxyContract>().SlateImage(9, new Order { OrderId = 40, JobId = 5, RecId = 12, Q1 = 2, P1 = "A", Q2 = 1, P2 = "B" });

                // Slating replaces the packages with a single "SL" at quantity 1, empties the
                // second package and marks the order Slate. It links the new subject 66, named
                // "SLATE", in school 9.
                Assert.Equal(new object[] { "SL", 1, null, 0, true, 66, "SLATE", 9 },
                    new object[] { slate.Order.P1, slate.Order.Q1, slate.Order.P2, slate.Order.Q2, slate.Order.Slate, slate.Order.RecId, slate.SubjectData.LastName, slate.SubjectData.SchoolId });
                // The captured delete filter matches order 40's services, so that order's services
                // are removed.
                Assert.True(removed.Compile()(new OrderService { OrderId = 40 }));
                // Order 40 is expected to be updated twice.
                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 40 && o.RecId == 66)), Times.Exactly(2));
            }
        }

        [Fact]
        public void FailedSlateComesBackAsAnInvalidResponse()
        {
            using (var api = new ApiHost())
            {
                api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Throws(new InvalidOperationException("disk full"));

                // A failed commit comes back as a DataException carrying the inner message.
                Assert.Equal("disk full", Assert.Throws<DataException>(() => api.Proxy<IOrderImageProxyContract>().SlateImage(9, new Order { OrderId = 40 })).Message);
            }
        }

        [Fact]
        public void PreOrderIntoANewOrderAddsItsServicesUnderTheNewKey()
        {
            using (var api = new ApiHost())
            {
                SetUpOrders(api);
                var services = new List<OrderService>();
                var serviceRepository = api.Mock<IOrderServiceRepository>();
                serviceRepository.Setup(r => r.Add(It.IsAny<OrderService>())).Callback<OrderService>(services.Add);
                Expression<Func<OrderService, bool>> removed = null;
                serviceRepository.Setup(r => r.Delete(It.IsAny<Expression<Func<OrderService, bool>>>())).Callback<Expression<Func<OrderService, bool>>>(w => removed = w);

                // A new order with two pre-order flags set is saved, and the two services added
                // are 1005 and 1008, in that order.
                var order = api.Proxy<IOrderPreOrderProxyContract>().Save(new OrderPreOrder { Order = new Order { JobId = 5, Sequence = 3 }, PreOrderData = new PreOrderData { IsGreenScreen = true, Spray = true } });

                Assert.Equal(new[] { 81, 5, 3 }, new[] { order.OrderId, order.JobId, order.Sequence });
                Assert.Equal(new[] { 1005, 1008 }, services.Select(s => s.ServiceId));
                Assert.All(services, s => Assert.Equal(new[] { 81, 5 }, new[] { s.OrderId, s.JobId }));
                // The delete filter matches order 81 and not 0, so services are cleared and added
                // only after the commit has given the order its key.
                Assert.True(removed.Compile()(new OrderService { OrderId = 81 }));
                Assert.False(removed.Compile()(new OrderService { OrderId = 0 }));
            }
        }

        [Fact]
        public void RetouchingAloneAddsOnlyTheRetouchingServiceToAnExistingOrder()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpOrders(api, new Order { OrderId = 40, JobId = 5 });
                var serviceRepository = api.Mock<IOrderServiceRepository>();

                // Order 40 already exists, so it is updated, and only the one flag set adds a
                // service.
                var order = api.Proxy<IOrderPreOrderProxyContract>().Save(new OrderPreOrder { Order = new Order { OrderId = 40, JobId = 5 }, PreOrderData = new PreOrderData { Retouching = true } });

                Assert.Equal(40, order.OrderId);
                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 40)));
                serviceRepository.Verify(r => r.Add(It.Is<OrderService>(s => s.ServiceId == 1002 && s.OrderId == 40)));
                // Retouching alone adds exactly one service, 1002, to order 40.
                serviceRepository.Verify(r => r.Add(It.IsAny<OrderService>()), Times.Once());
            }
        }
    }
}
