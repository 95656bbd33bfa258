/*
 * Tests the school endpoints with mocked repositories: saving a new school under the signed-in
 * account and returning its key, listing the account's schools by predicate or by pre-order
 * status, and refusing updates or deletes of schools stored under another account.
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
using Xunit;

namespace VelviNex.Tests.Api
{
    public class SchoolApiTests
    {
        [Fact]
        public void NewSchoolIsSavedToTheAccountAndTheAccountsSchoolsAreListed()
        {
            using (var api = new ApiHost())
            {
                School added = null;
                // Add returns the same instance and keeps it in added. Its key 41 is written only
                // when Commit runs, so Save returning 41 shows the id is read after committing.
                api.Mock<ISchoolRepository>().Setup(r => r.Add(It.IsAny<School>())).Callback<School>(s => added = s).Returns<School>(s => s);
                api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Callback(() => added.SchoolId = 41);
                var schools = new List<School> { new School { SchoolId = 1, AccountId = 3, SchoolName = "Oak" }, new School { SchoolId = 2, AccountId = 9, SchoolName = "Elm" } };
                // GetMany runs the service's predicate over one school of account 3 and one of
                // account 9, so only Oak is expected for the signed-in account 3.
                api.Mock<ISchoolRepository>().Setup(r => r.GetMany(It.IsAny<Expression<Func<School, bool>>>()))
                    .Returns<Expression<Func<School, bool>>>(f => schools.Where(f.Compile()).ToList());
                var proxy = api.Proxy<ISchoolProxyContract>();

                // The request's AccountId 9 is expected to be replaced by 3, as the next assertion
                // checks on the added school.
                Assert.Equal(41, proxy.Save(new School { SchoolName = "Pine", AccountId = 9 }));
                Assert.Equal(3, added.AccountId);
                Assert.Equal("Pine", added.SchoolName);
                Assert.Equal(new[] { "Oak" }, proxy.GetForAccount().Select(s => s.SchoolName));
            }
        }

        [Fact]
        public void PreOrderFilterListsByPreOrderStatusAndGetReadsTheSchoolById()
        {
            using (var api = new ApiHost())
            {
                // This status query is the only listing set up. The proxy's true flag is expected
                // to reach the repository as false for account 3, without GetMany being called.
                api.Mock<ISchoolRepository>().Setup(r => r.GetSchoolByPreOrderStatus(3, false)).Returns(new List<School> { new School { SchoolId = 5, SchoolName = "Birch" } });
                api.Mock<ISchoolRepository>().Setup(r => r.GetById(5)).Returns(new School { SchoolId = 5, SchoolName = "Birch" });
                var proxy = api.Proxy<ISchoolProxyContract>();

                Assert.Equal("Birch", proxy.GetForAccount(true).Single().SchoolName);
                Assert.Equal("Birch", proxy.Get(5).SchoolName);
                api.Mock<ISchoolRepository>().Verify(r => r.GetMany(It.IsAny<Expression<Func<School, bool>>>()), Times.Never);
            }
        }

        [Fact]
        public void OnlyTheAccountsOwnSchoolsAreUpdatedOrDeleted()
        {
            using (var api = new ApiHost())
            {
                var repository = api.Mock<ISchoolRepository>();
                repository.Setup(r => r.GetById(7)).Returns(new School { SchoolId = 7, AccountId = 9 });
                repository.Setup(r => r.GetById(8)).Returns(new School { SchoolId = 8, AccountId = 3 });
                var proxy = api.Proxy<ISchoolProxyContract>();

                // School 7 is stored under account 9. Save still returns its id 7 but makes no
                // Update, and the delete below is refused.
                Assert.Equal(7, proxy.Save(new School { SchoolId = 7, AccountId = 9, SchoolName = "Theirs" }));
                proxy.Save(new School { SchoolId = 7, AccountId = 3, SchoolName = "Theirs" });
                proxy.Delete(new School { SchoolId = 7 });
                repository.Verify(r => r.Update(It.IsAny<School>()), Times.Never);
                repository.Verify(r => r.DeleteSchool(It.IsAny<int>()), Times.Never);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Never);

                proxy.Save(new School { SchoolId = 8, AccountId = 3, SchoolName = "Ours" });
                proxy.Delete(new School { SchoolId = 8 });
                // The allowed update is also expected to set StatusChangedDate.
                repository.Verify(r => r.Update(It.Is<School>(s => s.SchoolId == 8 && s.SchoolName == "Ours" && s.StatusChangedDate != null)));
                repository.Verify(r => r.DeleteSchool(8));
                // A single commit overall: the update commits, and DeleteSchool is expected not to
                // add a commit of its own.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Once);
            }
        }
    }
}
