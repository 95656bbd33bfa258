/*
 * Tests the job detail endpoint, which gathers one job's name and program number, its orders keyed
 * by sequence, its folders and the subjects linked to its orders. Repository doubles answer
 * GetMany through HasRows, so the service's filters by job and account decide which rows are kept.
 * Job5 supplies the job record and its info row. A second test expects two orders at one sequence
 * to reach the client as a DataException that carries the service's text.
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
    public class JobDetailApiTests
    {
        [Fact]
        public void JobDetailsCarryTheProgramNumberOrdersAndTheSubjectsOfTheirOrders()
        {
            using (var api = new ApiHost())
            {
                Job5(api);
                // Order 4 is account 4's, so the filters must drop it. Otherwise its sequence 2
                // would collide with order 1's.
                api.Mock<IOrderRepository>().HasRows(new Order { OrderId = 1, JobId = 5, AccountId = 3, Sequence = 2, RecId = 30 },
                    new Order { OrderId = 2, JobId = 5, AccountId = 3, Sequence = 1 },
                    new Order { OrderId = 3, JobId = 5, AccountId = 3, Sequence = 3, RecId = 31 },
                    new Order { OrderId = 4, JobId = 5, AccountId = 4, Sequence = 2 });
                // Folder 8 belongs to job 6 and must not appear.
                api.Mock<IFolderRepository>().HasRows(new Folder { FolderId = 7, JobId = 5, AccountId = 3 }, new Folder { FolderId = 8, JobId = 6, AccountId = 3 });
                // Subject 31 of the order at sequence 3 is gone, so the procedure's join leaves that order out.
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetByJob(5)).Returns(new[] { new JobOrderSubjectDataInfo { Sequence = 2, SubjectInfoId = 30, LastName = "Lee" } });

                var details = api.Proxy<IJobDetailsContract>().GetDetailsInfo(5);

                Assert.Equal("Spring", details.JobName);
                Assert.Equal("0012", details.ProgramNumber);
                // Orders is keyed by sequence, so the account-3 orders at 2, 1 and 3 give keys 1,
                // 2 and 3.
                Assert.Equal(new[] { 1, 2, 3 }, details.Orders.Keys.OrderBy(k => k));
                Assert.Equal(7, details.Folders.Single().FolderId);
                Assert.Equal("Lee", details.SubjectsForOrders.Single(s => s.SubjectInfoId == 30).LastName);
                // Subjects come only from GetByJob, so order 3's RecId 31 adds no entry.
                Assert.Single(details.SubjectsForOrders);
            }
        }

        [Fact]
        public void DuplicateSequenceReachesTheClientAsTheServiceMessage()
        {
            using (var api = new ApiHost())
            {
                Job5(api);
                // Both orders are job 5, account 3, sequence 2, so both survive the filters and
                // collide.
                api.Mock<IOrderRepository>().HasRows(new Order { JobId = 5, AccountId = 3, Sequence = 2 }, new Order { JobId = 5, AccountId = 3, Sequence = 2 });

                // The exception type and message survive the trip from service to client through
                // the proxy.
                var error = Assert.Throws<DataException>(() => api.Proxy<IJobDetailsContract>().GetDetailsInfo(5));

                Assert.Equal("There is a duplicate sequance on the job Spring", error.Message);
            }
        }

        /// <summary>
        /// Job 5 is account 3's, with program id 12 whose number is "0012", matching the account
        /// the host filters by.
        /// </summary>
        private static void Job5(ApiHost api)
        {
            api.Mock<IJobRepository>().Setup(r => r.GetById(5)).Returns(new Job { JobId = 5, AccountId = 3, JobName = "Spring", ProgramId = 12 });
            api.Mock<IJobRepository>().Setup(r => r.GetJobInfoById(5)).Returns(new JobInfo { JobId = 5, ProgramId = 12, ProgramNumber = "0012" });
        }
    }

    /// <summary>
    /// Lets a repository double answer GetMany with the rows its filter keeps.
    /// </summary>
    internal static class MockRowsExtensions
    {
        /// <summary>
        /// The rows are fixed when this is called. Each GetMany compiles the filter and returns a
        /// new list of the matching rows, which is empty when none match.
        /// </summary>
        public static void HasRows<TRepository, T>(this Mock<TRepository> mock, params T[] rows)
            where TRepository : class, IRepository<T> where T : class
        {
            mock.Setup(r => r.GetMany(It.IsAny<Expression<Func<T, bool>>>()))
                .Returns((Expression<Func<T, bool>> filter) => rows.Where(filter.Compile()).ToList());
        }
    }
}
