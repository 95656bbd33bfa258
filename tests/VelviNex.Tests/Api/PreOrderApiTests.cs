/*
 * Tests the pre-order endpoints against mocked repositories: importing a school's pre-orders
 * grouped by subject, saving a plain pre-order, saving a sports pre-order job with its school,
 * fields and values, and detecting duplicate passwords. SignedInAs makes the account repository
 * answer for ApiHost.UserName. The account id and account number it sets are what the tests expect
 * the services to stamp onto saved rows, whatever the request carried.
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
    public class PreOrderApiTests
    {
        /// <summary>
        /// Account id 3 is later expected on the created school, and the account number on saved
        /// pre-orders. The setup answers only for ApiHost.UserName.
        /// </summary>
        private static void SignedInAs(ApiHost api, string accountNumber)
        {
            api.Mock<IAccountRepository>().Setup(r => r.GetByUserName(ApiHost.UserName)).Returns(new Account { AccountId = 3, UserName = ApiHost.UserName, AccountNumber = accountNumber });
        }

        [Fact]
        public void ImportingPreOrdersReadsTheSchoolsPreOrdersBySubjectAndTheOrder()
        {
            using (var api = new ApiHost())
            {
                // Subject 1 has two rows (A, then C) and subject 2 has one. The result is expected
                // to be keyed by subject id, with rows in source order.
                api.Mock<IPreOrderDataRepository>().Setup(r => r.GetBySchool(8)).Returns(new[]
                {
                    new PreOrderData { SubjectDataId = 1, ProductName = "A", Quantity = 2 },
                    new PreOrderData { SubjectDataId = 2, ProductName = "B", Quantity = 1 },
                    new PreOrderData { SubjectDataId = 1, ProductName = "C", Quantity = 1, Retouching = true }
                });
                var orders = new[] { new Order { OrderId = 6, JobId = 4 }, new Order { OrderId = 7, JobId = 5 } };
                // The predicate the service builds is run with Single, so it must match exactly
                // one order. GetPreOrder(7) is expected to pick the order with job 5.
                api.Mock<IOrderRepository>().Setup(r => r.Get(It.IsAny<Expression<Func<Order, bool>>>()))
                    .Returns((Expression<Func<Order, bool>> where) => orders.Single(where.Compile()));

                var preOrders = api.Proxy<IPreOrderDataProxyContract>().GetPreOrders(8);

                // The index is the subject id, not a position: subject 1 gives A with quantity 2,
                // then C with quantity 1.
                Assert.Equal(new[] { "A2", "C1" }, preOrders[1].Select(p => p.ProductName + p.Quantity));
                Assert.True(preOrders[1][1].Retouching);
                Assert.Equal("B", Assert.Single(preOrders[2]).ProductName);
                Assert.Equal(5, api.Proxy<IOrderProxyContract>().GetPreOrder(7).JobId);
            }
        }

        [Fact]
        public void SavingAPreOrderStoresItUnderTheSignedInAccountAndReturnsItsKey()
        {
            using (var api = new ApiHost())
            {
                SignedInAs(api, "A-100");
                // Add assigns key 41 to the instance it receives, so the returned object shows
                // that Save hands back the added entity.
                api.Mock<IPreOrderRepository>().Setup(r => r.Add(It.IsAny<PreOrder>())).Returns((PreOrder p) => { p.PreOrderId = 41; return p; });

                // The request's account number B-200 is expected to be replaced by the signed-in
                // A-100.
                var saved = api.Proxy<IPreOrderProxyContract>().Save(new PreOrder { JobName = "Fall", Password = "pw", SchoolId = 8, AccountNumber = "B-200", ShootDate = new DateTime(2024, 9, 2) });

                Assert.Equal(41, saved.PreOrderId);
                Assert.Equal("A-100", saved.AccountNumber);
                api.Mock<IPreOrderRepository>().Verify(r => r.Add(It.Is<PreOrder>(p => p.JobName == "Fall" && p.Password == "pw" && p.SchoolId == 8 && p.AccountNumber == "A-100")));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit());
            }
        }

        [Fact]
        public void SavingASportsPreOrderJobMakesItsSchoolAndStoresTheSelectedFieldsTeamsAndCoaches()
        {
            using (var api = new ApiHost())
            {
                SignedInAs(api, "A-100");
                // Two selectable sport fields, of which the test marks only the second.
                api.Mock<IPreOrderJobFieldRepository>().Setup(r => r.GetSportFields()).Returns(new[]
                {
                    new PreOrderJobField { PreOrderJobFieldId = 1, DisplayName = "Team" },
                    new PreOrderJobField { PreOrderJobFieldId = 2, DisplayName = "Jersey" }
                });
                // Add assigns school id 9 and pre-order id 41, so the test can follow both keys
                // into the pre-order and its child rows.
                api.Mock<ISchoolRepository>().Setup(r => r.Add(It.IsAny<School>())).Returns((School s) => { s.SchoolId = 9; return s; });
                api.Mock<IPreOrderRepository>().Setup(r => r.Add(It.IsAny<PreOrder>())).Returns((PreOrder p) => { p.PreOrderId = 41; return p; });
                var fieldsSaved = new List<PreOrderJobField>();
                api.Mock<IPreOrderJobFieldRepository>().Setup(r => r.AddRange(It.IsAny<IEnumerable<PreOrderJobField>>())).Callback((IEnumerable<PreOrderJobField> f) => fieldsSaved.AddRange(f));
                var values = new List<PreOrderFieldValue>();
                api.Mock<IPreOrderFieldValueRepository>().Setup(r => r.AddRange(It.IsAny<IEnumerable<PreOrderFieldValue>>())).Callback((IEnumerable<PreOrderFieldValue> v) => values.AddRange(v));

                var fields = api.Proxy<IPreOrderSportFieldContract>().GetFidlds().ToList();
                // Only field 2 is selected, so exactly one PreOrderJobField row is expected,
                // linked to pre-order 41.
                fields[1].IsSelected = true;
                api.Proxy<IPreOrderSportsJobContract>().Save(new PreOrderSportsJobInfo
                {
                    PreOrder = new PreOrder { JobName = "Eagles", HasDatabase = true, GreenScreen = true },
                    Fields = fields,
                    Coaches = new[] { "Kim" },
                    Teams = new[] { "Reds", "Blues" }
                });

                // The school name is expected to be "Preorder Sports " followed by the job name,
                // owned by account 3 from SignedInAs. The pre-order then takes school 9, that name
                // and OrderType "Sport".
                api.Mock<ISchoolRepository>().Verify(r => r.Add(It.Is<School>(s => s.AccountId == 3 && s.SchoolName == "Preorder Sports Eagles")));
                api.Mock<IPreOrderRepository>().Verify(r => r.Add(It.Is<PreOrder>(p => p.SchoolId == 9 && p.SchoolName == "Preorder Sports Eagles"
                    && p.AccountNumber == "A-100" && p.OrderType == "Sport" && p.HasDatabase && p.GreenScreen)));
                Assert.Equal("2:41", fieldsSaved.Select(f => f.PreOrderJobFieldId + ":" + f.PreOrderId).Single());
                // Teams come first, then coaches. Each is stored as one field value against
                // pre-order 41, with field name Team or Coach.
                Assert.Equal(new[] { "41 Team Reds", "41 Team Blues", "41 Coach Kim" }, values.Select(v => v.PreOrderId + " " + v.FieldName + " " + v.FieldValue));
            }
        }

        [Fact]
        public void APasswordIsADuplicateOnlyWhenAPreOrderOfTheSignedInAccountHasIt()
        {
            using (var api = new ApiHost())
            {
                SignedInAs(api, "A-100");
                var preOrders = api.Mock<IPreOrderRepository>();
                // A duplicate only when a match carries the signed-in account number. "theirs"
                // matches another account only, "ours" also matches A-100, and "unused" has no
                // setup at all.
                preOrders.Setup(r => r.GetByPassword("theirs")).Returns(new[] { new PreOrder { AccountNumber = "B-200" } });
                preOrders.Setup(r => r.GetByPassword("ours")).Returns(new[] { new PreOrder { AccountNumber = "B-200" }, new PreOrder { AccountNumber = "A-100" } });
                var proxy = api.Proxy<IPreOrderProxyContract>();

                Assert.True(proxy.IsDuplicatePassword("ours"));
                Assert.False(proxy.IsDuplicatePassword("theirs"));
                Assert.False(proxy.IsDuplicatePassword("unused"));
            }
        }
    }
}
