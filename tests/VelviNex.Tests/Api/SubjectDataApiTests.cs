/*
 * Tests the subject data endpoints: reading, saving and deleting students of a school, refusing
 * them when the school belongs to another account, and passing search requests on with only the
 * fields each search uses. SchoolOfAccount sets up school 8 and student 30, so the account check
 * depends only on the account id it is given.
 */
using System.Linq;
using Moq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class SubjectDataApiTests
    {
        [Fact]
        public void StudentsAreReadSavedAndDeleted()
        {
            using (var api = new ApiHost())
            {
                // School 8 belongs to the signed-in account 3 here, so every write is expected to
                // reach the repository.
                var subjects = SchoolOfAccount(api, 3);
                subjects.HasRows(new SubjectData { SubjectInfoId = 30, SchoolId = 8, LastName = "Lee" }, new SubjectData { SubjectInfoId = 31, SchoolId = 9 });
                subjects.Setup(r => r.Add(It.IsAny<SubjectData>())).Returns<SubjectData>(s => { s.SubjectInfoId = 32; return s; });
                var proxy = api.Proxy<ISubjectDataProxyContract>();

                // Get takes the student id and the school id, and here both match student 30.
                Assert.Equal("Lee", proxy.Get(30, 8).LastName);
                Assert.Equal(30, proxy.GetForSchool(8).Single().SubjectInfoId);
                // Without a key the save is an Add returning key 32. With key 30 it is an Update
                // returning the request's values.
                Assert.Equal(32, proxy.Save(new SubjectData { SchoolId = 8, LastName = "Kim" }).SubjectInfoId);
                Assert.Equal("Park", proxy.Save(new SubjectData { SubjectInfoId = 30, SchoolId = 8, LastName = "Park" }).LastName);
                proxy.Delete(new SubjectData { SubjectInfoId = 30 });

                subjects.Verify(r => r.Add(It.Is<SubjectData>(s => s.LastName == "Kim" && s.SchoolId == 8)));
                subjects.Verify(r => r.Update(It.Is<SubjectData>(s => s.SubjectInfoId == 30 && s.LastName == "Park")));
                subjects.Verify(r => r.Delete(It.Is<SubjectData>(s => s.SubjectInfoId == 30)));
                // Three commits over the add, the update and the delete.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(3));
            }
        }

        [Fact]
        public void AStudentOfAnotherSchoolIsNotReadAndOneOfAnotherAccountIsNotSavedOrDeleted()
        {
            using (var api = new ApiHost())
            {
                // School 8 belongs to account 4, not the signed-in account 3.
                var subjects = SchoolOfAccount(api, 4);
                var proxy = api.Proxy<ISubjectDataProxyContract>();

                // Student 30 is in school 8, so asking for it under school 9 is expected to give
                // null.
                Assert.Null(proxy.Get(30, 9));
                proxy.Save(new SubjectData { SubjectInfoId = 30, SchoolId = 8, LastName = "Park" });
                proxy.Save(new SubjectData { SchoolId = 8, LastName = "Kim" });
                proxy.Delete(new SubjectData { SubjectInfoId = 30 });

                // No update, add or delete is expected to reach the repository for this account.
                subjects.Verify(r => r.Update(It.IsAny<SubjectData>()), Times.Never);
                subjects.Verify(r => r.Add(It.IsAny<SubjectData>()), Times.Never);
                subjects.Verify(r => r.Delete(It.IsAny<SubjectData>()), Times.Never);
            }
        }

        [Fact]
        public void StudentsAreSearchedInAJobOrASchool()
        {
            using (var api = new ApiHost())
            {
                var subjects = api.Mock<ISubjectDataRepository>();
                subjects.Setup(r => r.SearchJob(It.IsAny<SubjectSearchRequest>())).Returns(new[] { new SubjectSearchInfo { SubjectInfoId = 30, LastName = "Lee", OrderId = 1, SeqValue = "2" } });
                subjects.Setup(r => r.SeachSchool(It.IsAny<SubjectSearchRequest>())).Returns(new[] { new SubjectSearchInfo { SubjectInfoId = 31, FirstName = "Ann" } });
                var proxy = api.Proxy<ISubjectSearchContract>();

                Assert.Equal("2", proxy.SearchJob(new SubjectSearchRequest { JobId = 5, SchoolId = 8, LastName = "Lee" }).Single().SeqValue);
                Assert.Equal(31, proxy.SearchSchool(new SubjectSearchRequest { JobId = 5, SchoolId = 8, FirstName = "Ann", RecId = 31 }).Single().SubjectInfoId);

                // SearchJob is expected to forward job, school and last name, and to leave first
                // name and RecId null.
                subjects.Verify(r => r.SearchJob(It.Is<SubjectSearchRequest>(q => q.JobId == 5 && q.SchoolId == 8 && q.LastName == "Lee" && q.FirstName == null && q.RecId == null)));
                // SearchSchool is expected to send JobId as 0 while keeping school, first name and
                // RecId.
                subjects.Verify(r => r.SeachSchool(It.Is<SubjectSearchRequest>(q => q.JobId == 0 && q.SchoolId == 8 && q.FirstName == "Ann" && q.LastName == null && q.RecId == 31)));
            }
        }

        /// <summary>
        /// Student 30 of school 8, which belongs to the given account; the signed-in account is 3.
        /// </summary>
        private static Mock<ISubjectDataRepository> SchoolOfAccount(ApiHost api, int accountId)
        {
            api.Mock<ISchoolRepository>().Setup(r => r.GetById(8)).Returns(new School { SchoolId = 8, AccountId = accountId });
            var subjects = api.Mock<ISubjectDataRepository>();
            // The stored student's SchoolId 8 ties it to the school whose owner the caller varies.
            subjects.Setup(r => r.GetById(30)).Returns(new SubjectData { SubjectInfoId = 30, SchoolId = 8, LastName = "Lee" });
            return subjects;
        }
    }
}
