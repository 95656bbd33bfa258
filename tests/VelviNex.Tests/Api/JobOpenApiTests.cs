/*
 * Tests opening and closing jobs through the job-open proxy, with repository doubles backed by a
 * list of JobOpen rows the test can inspect. Open is expected to add a row for a job without one,
 * or to reuse the job's existing row. Close clears the job's row in place and updates it. Rows of
 * other jobs stay untouched, and each open or close that writes commits once.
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
    public class JobOpenApiTests
    {
        /// <summary>
        /// Host whose job-open double keeps its rows in the list; ids are JobOpenIds, as on the table.
        /// </summary>
        private static ApiHost Host(List<JobOpen> rows)
        {
            var api = new ApiHost();
            var repository = api.Mock<IJobOpenRepository>();
            // Get runs the service's filter over the list at call time, so rows added later are
            // found.
            repository.Setup(r => r.Get(It.IsAny<Expression<Func<JobOpen, bool>>>())).Returns<Expression<Func<JobOpen, bool>>>(f => rows.FirstOrDefault(f.Compile()));
            repository.Setup(r => r.GetById(It.IsAny<long>())).Returns<long>(id => rows.FirstOrDefault(o => o.JobOpenId == id));
            // Add stamps id 30 and appends to the list, so the next IsOpen finds the new row.
            repository.Setup(r => r.Add(It.IsAny<JobOpen>())).Callback<JobOpen>(o => { o.JobOpenId = 30; rows.Add(o); }).Returns<JobOpen>(o => o);
            return api;
        }

        [Fact]
        public void JobIsOpenedAndClosed()
        {
            // The open row of job 99 on another computer must be left alone.
            var rows = new List<JobOpen> { new JobOpen { JobOpenId = 5, JobId = 99, IsOpen = true, Computer = "OTHER" } };
            using (var api = Host(rows))
            {
                var proxy = api.Proxy<IJobOpenProxy>();

                // Job 5 has no row yet, so Open is expected to add one with id 30, marked open on
                // DESK1.
                var opened = proxy.Open(new JobOpen { JobId = 5, Computer = "DESK1", OpenDate = DateTime.Now });
                Assert.Equal(30, opened.JobOpenId);
                Assert.True(opened.JobId == 5 && opened.IsOpen && opened.Computer == "DESK1");
                Assert.Equal(30, proxy.IsOpen(5).JobOpenId);

                // Close works on the same row instance: it sets IsOpen false, sets a close date
                // and empties Computer. The two commits are one for Open and one for Close.
                proxy.Close(5);
                var row = rows.Single(o => o.JobId == 5);
                Assert.True(!row.IsOpen && row.CloseDate != null && row.Computer == string.Empty);
                api.Mock<IJobOpenRepository>().Verify(r => r.Update(row));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
                // A closed row reads as not open, so IsOpen answers null.
                Assert.Null(proxy.IsOpen(5));
                Assert.True(rows.Single(o => o.JobId == 99).IsOpen);
            }
        }

        [Fact]
        public void ReopeningReusesTheJobsRowAndClosingANeverOpenedJobDoesNothing()
        {
            var row = new JobOpen { JobOpenId = 8, JobId = 5, IsOpen = true, OpenDate = new DateTime(2020, 1, 2, 12, 0, 0), Computer = "DESK1" };
            using (var api = Host(new List<JobOpen> { row }))
            {
                var proxy = api.Proxy<IJobOpenProxy>();

                // The job already has row 8, so Open updates that row and never adds. It takes the
                // new computer and date and clears any close date.
                var opened = proxy.Open(new JobOpen { JobId = 5, Computer = "DESK2", OpenDate = new DateTime(2024, 5, 6, 12, 0, 0) });
                Assert.Equal(8, opened.JobOpenId);
                Assert.True(opened.IsOpen && opened.Computer == "DESK2" && opened.CloseDate == null);
                Assert.Equal(new DateTime(2024, 5, 6), row.OpenDate.Date);
                api.Mock<IJobOpenRepository>().Verify(r => r.Add(It.IsAny<JobOpen>()), Times.Never);

                // Job 6 has no row, so Close writes nothing: the only commit is Open's.
                proxy.Close(6);
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Once);
            }
        }
    }
}
