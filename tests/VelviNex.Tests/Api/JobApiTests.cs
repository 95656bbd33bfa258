/*
 * Tests the job endpoints (create, list, get, delete, name checks, image-to-order conversion and
 * detail reports) through the API host. Host backs the job repository's GetMany, Get and GetById
 * with a list the test also holds. Jobs added through the repository therefore show up in later
 * queries, and filters the service builds, such as by account, really take effect. Status sends a
 * raw request to read only the HTTP status code. The tests expect saved and listed jobs to follow
 * account 3, whatever account the request names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Moq;
using RestSharp;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class JobApiTests
    {
        /// <summary>
        /// Each lookup compiles the service's expression and runs it over the list as it is at call
        /// time, so later adds to the list are seen. The caller owns the returned host and must
        /// dispose it.
        /// </summary>
        private static ApiHost Host(List<Job> jobs)
        {
            var api = new ApiHost();
            api.Mock<IJobRepository>().Setup(r => r.GetMany(It.IsAny<Expression<Func<Job, bool>>>()))
                .Returns<Expression<Func<Job, bool>>>(f => jobs.Where(f.Compile()).ToList());
            api.Mock<IJobRepository>().Setup(r => r.Get(It.IsAny<Expression<Func<Job, bool>>>()))
                .Returns<Expression<Func<Job, bool>>>(f => jobs.FirstOrDefault(f.Compile()));
            api.Mock<IJobRepository>().Setup(r => r.GetById(It.IsAny<long>())).Returns<long>(id => jobs.FirstOrDefault(j => j.JobId == id));
            return api;
        }

        private static HttpStatusCode Status(ApiHost api, string resource)
        {
            // The raw RestClient call skips the proxy's own response handling, so a 400 is
            // returned as a status rather than raised.
            return new RestClient(api.Url).Execute(api.Proxy<IRequestFactory>().CreateRequest(resource)).StatusCode;
        }

        [Fact]
        public void JobIsCreatedListedAndDeletedInTheAccount()
        {
            // Job 2 belongs to account 9, which the tests treat as another account than the host's
            // 3.
            var jobs = new List<Job> { new Job { JobId = 2, AccountId = 9, JobName = "Theirs" } };
            using (var api = Host(jobs))
            {
                api.Mock<IJobRepository>().Setup(r => r.Add(It.IsAny<Job>())).Callback<Job>(jobs.Add).Returns<Job>(j => j);
                // The commit mimics the database assigning a key: every job still at id 0 becomes
                // 12. Save must therefore read the id after committing to return 12.
                api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Callback(() => jobs.Where(j => j.JobId == 0).ToList().ForEach(j => j.JobId = 12));
                var proxy = api.Proxy<IJobProxyContract>();

                Assert.Equal(12, proxy.Save(new Job { JobName = "Spring", AccountId = 9 }));
                // The request said account 9, but the stored job carries 3, so the service writes
                // over the caller's account.
                Assert.Equal(3, jobs.Single(j => j.JobId == 12).AccountId);
                // Only the new job is listed, because job 2 of account 9 is filtered out by
                // account.
                Assert.Equal("Spring", Assert.Single(proxy.GetForAccount()).JobName);
                Assert.Equal("Spring", proxy.Get(12).JobName);
                // Job 2 exists but belongs to account 9, so Get answers null rather than another
                // account's job.
                Assert.Null(proxy.Get(2));

                proxy.Delete(new Job { JobId = 12 });
                // Delete goes through the stored procedure with job 12 and account 3. The two
                // commits are one for Save and one for Delete.
                api.Mock<IJobRepository>().Verify(r => r.DeleteStoredProc(12, 3));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
            }
        }

        [Fact]
        public void AnotherAccountsJobIsNotSavedAndNamesAreUniquePerAccount()
        {
            var jobs = new List<Job> { new Job { JobId = 2, AccountId = 9, JobName = "Fall" }, new Job { JobId = 4, AccountId = 3, JobName = "Spring" } };
            using (var api = Host(jobs))
            {
                var proxy = api.Proxy<IJobProxyContract>();

                // Both saves target job 2, which is stored under account 9. Whether the request
                // claims 9 or 3, neither job nor field is updated and nothing is committed.
                proxy.Save(new Job { JobId = 2, AccountId = 9, JobName = "Fall", JobFields = new List<JobsField> { new JobsField { JobFieldId = 6 } } });
                proxy.Save(new Job { JobId = 2, AccountId = 3, JobName = "Fall", JobFields = new List<JobsField> { new JobsField { JobFieldId = 6 } } });
                api.Mock<IJobRepository>().Verify(r => r.Update(It.IsAny<Job>()), Times.Never);
                api.Mock<IJobsFieldRepository>().Verify(r => r.Update(It.IsAny<JobsField>()), Times.Never);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Never);

                // Uniqueness is judged within account 3 only: "Spring" is taken there, while
                // "Fall" exists only under account 9 and "Summer" nowhere.
                Assert.False(proxy.IsNameUnique(new Job { JobName = "Spring" }));
                Assert.True(proxy.IsNameUnique(new Job { JobName = "Fall" }));
                Assert.True(proxy.IsNameUnique(new Job { JobName = "Summer" }));
            }
        }

        [Fact]
        public void AddedImagesBecomeOrdersAfterTheBaseSequence()
        {
            using (var api = Host(new List<Job>()))
            {
                // This later setup for id 12 takes precedence over Host's generic GetById setup,
                // so the stored job supplies account 3.
                api.Mock<IJobRepository>().Setup(r => r.GetById(12)).Returns(new Job { JobId = 12, AccountId = 3 });
                List<Order> orders = null;
                api.Mock<IOrderRepository>().Setup(r => r.AddRange(It.IsAny<IEnumerable<Order>>())).Callback<IEnumerable<Order>>(o => orders = o.ToList());

                // With base sequence 10 the two paths become sequences 11 and 12. The roll is the
                // image's folder name, and the frame is the file name without its extension.
                api.Proxy<IJobProxyContract>().AddImages(new Job { JobId = 12 }, 10, new List<string> { @"C:\jobs\Roll7\IMG_1.jpg", @"C:\jobs\Roll7\IMG_2.jpg" }, true);

                Assert.Equal(new[] { 11, 12 }, orders.Select(o => o.Sequence));
                // JobId and account come from the stored job 12, not from the argument, which had
                // no account. With the final flag set, every order gets CropH 84 and CropW 100.
                Assert.All(orders, o => Assert.True(o.JobId == 12 && o.AccountId == 3 && o.Roll == "Roll7" && o.CropH == 84m && o.CropW == 100m));
                Assert.Equal("IMG_2", orders[1].Frame);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit());
            }
        }

        [Fact]
        public void DetailReportCarriesTheJobTypeIsEmptyWithoutDetailsAndBadRequestAnswers400()
        {
            using (var api = Host(new List<Job>()))
            {
                var job = new Job { JobId = 12, JobTypeId = 2, JobName = "Spring" };
                api.Mock<IJobRepository>().Setup(r => r.GetJobDetailReport(12)).Returns(new JobDetailReport { Job = job, Details = new[] { new JobDetail { Sequence = 1, LastName = "Ames" } } });
                // Job 13 yields an empty report with no job and no details.
                api.Mock<IJobRepository>().Setup(r => r.GetJobDetailReport(13)).Returns(new JobDetailReport());
                api.Mock<IJobTypeRepository>().Setup(r => r.GetById(2)).Returns(new JobType { JobTypeId = 2, JobTypeDesc = "Sport" });
                var proxy = api.Proxy<IJobProxyContract>();

                var report = proxy.GetJobDetailReport(12);
                // JobType is filled by looking up job type 2's description, not carried on the
                // report itself.
                Assert.Equal("Sport", report.JobType);
                Assert.Equal("Spring", report.Job.JobName);
                Assert.Equal("Ames", report.Details.Single().LastName);

                // An empty report is still a 200, and its Job stays null rather than failing.
                Assert.Equal(HttpStatusCode.OK, Status(api, "api/job/jobdetailreport?id=13"));
                Assert.Null(proxy.GetJobDetailReport(13).Job);
                // The badrequest route answers 400, seen only through the raw status.
                Assert.Equal(HttpStatusCode.BadRequest, Status(api, "api/job/badrequest?id=1000"));
            }
        }
    }
}
