/*
 * Tests the job-order screen service, which loads one order of a job by sequence and optional
 * filter, along with the job's info, subject, services and image previews. It saves edits back,
 * copies from the previous order and creates subjects for orders that lack one. SetUpJob seeds job
 * 5's info (school 9, type "School") and returns the order double for each test to extend. Loading
 * merges pre-orders first. Saving writes the order, the subject and only the services that were
 * given a value. Repository failures reach the caller as exceptions.
 */
using System;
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
    public class JobOrderApiTests
    {
        /// <summary>
        /// Calling this again replaces the job-info setup, which is how a test switches the
        /// DataEntry flag between calls.
        /// </summary>
        private static Mock<IOrderRepository> SetUpJob(ApiHost api, bool dataEntry)
        {
            api.Mock<IJobRepository>().Setup(r => r.GetJobInfoById(5)).Returns(new JobInfo { JobId = 5, SchoolId = 9, JobTypeId = 2, JobName = "Spring", ProgramNumber = "007", DataEntry = dataEntry });
            api.Mock<IJobTypeRepository>().Setup(r => r.GetById(2)).Returns(new JobType { JobTypeDesc = "School" });
            return api.Mock<IOrderRepository>();
        }

        [Fact]
        public void OrderAtASequenceIsLoadedAndSavedWithSubjectAndServices()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpJob(api, false);
                // Order 40 at sequence 3 is linked to subject 12 and carries job counts of 10
                // records and 11 images.
                orders.Setup(r => r.GetByJobOrderSeq(5, 3, 0, 0)).Returns(new OrderInfo { OrderId = 40, JobId = 5, RecId = 12, OrderSeq = 3, JobRecordCount = 10, JobImageCount = 11 });
                // Of the three services, only 1005 has a stored row (70). The other two have no
                // row yet.
                orders.Setup(r => r.GetOrderServices(5, 40)).Returns(new[] { new JobOrderServiceInfo { ServiceId = 1005, JobOrderServicesId = 70 }, new JobOrderServiceInfo { ServiceId = 1002 }, new JobOrderServiceInfo { ServiceId = 1008 } });
                orders.Setup(r => r.GetImagePreviews(5, 3, 0, 0)).Returns(new[] { new OrderImagePreview { OrderSeq = 3 } });
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetById(12)).Returns(new SubjectData { SubjectInfoId = 12, LastName = "Lee" });
                var stored = new OrderService { JobOrderServicesId = 70, ServiceValueText = "old" };
                var services = api.Mock<IOrderServiceRepository>();
                services.Setup(r => r.GetById(70)).Returns(stored);
                var proxy = api.Proxy<IJobOrderProxy>();

                var info = proxy.GetJobOrderInfo(5, 3, 0, 0);

                // RecordCount and ImageCount come from the order's JobRecordCount and
                // JobImageCount, so 10 and 11.
                Assert.Equal(new object[] { "Spring", "School", "007", 9, 10, 11, 40, "Lee", 3, 1 },
                    new object[] { info.JobName, info.JobType, info.ProgramNumber, info.SchoolId, info.RecordCount, info.ImageCount, info.CurrentOrder.OrderId, info.CurrentSubjectData.LastName, info.CurrentOrderServices.Count(), info.ImagePreviews.Count() });
                // Loading first merges pre-orders into job 5 with school 9 and this job's
                // DataEntry value.
                orders.Verify(r => r.UpdateWithPreOrder(5, 9, false));

                info.CurrentOrder.Q1 = 2;
                info.CurrentOrder.P1 = "A";
                var edited = info.CurrentOrderServices.ToList();
                edited[0].ServiceValueText = "GS";
                edited[1].ServiceValueText = "Yes";
                info.CurrentOrderServices = edited;
                proxy.Save(info);

                orders.Verify(r => r.Update(It.Is<Order>(o => o.OrderId == 40 && o.Sequence == 3 && o.RecId == 12 && o.Q1 == 2 && o.P1 == "A")));
                api.Mock<ISubjectDataRepository>().Verify(r => r.Update(It.Is<SubjectData>(s => s.SubjectInfoId == 12 && s.LastName == "Lee")));
                // Service 1005 had row 70, so the stored instance is loaded by id, given "GS" and
                // updated. Service 1002 had no row, so it is added under order 40 and job 5.
                // Service 1008 was left without text and is not added, so Add runs once.
                services.Verify(r => r.Update(stored));
                Assert.Equal("GS", stored.ServiceValueText);
                services.Verify(r => r.Add(It.IsAny<OrderService>()), Times.Once());
                services.Verify(r => r.Add(It.Is<OrderService>(s => s.OrderId == 40 && s.JobId == 5 && s.ServiceId == 1002 && s.ServiceValueText == "Yes")));
                // The two commits span the load and the save.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
            }
        }

        [Fact]
        public void CopyLastCopiesFromThePreviousSequenceAndAFailureThrows()
        {
            using (var api = new ApiHost())
            {
                var orders = api.Mock<IOrderRepository>();
                orders.Setup(r => r.CopyLast(5, 41, 3)).Throws(new InvalidOperationException("locked"));
                var proxy = api.Proxy<IJobOrderProxy>();

                // Copying into sequence 3 copies from sequence 2, one below the target.
                proxy.CopyLast(5, 40, 3);

                orders.Verify(r => r.CopyLast(5, 40, 2));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Once());
                // Trace: target 4 copies from 3, and CopyLast(5, 41, 3) throws "locked", which
                // reaches the caller as an Exception.
                Assert.Throws<Exception>(() => proxy.CopyLast(5, 41, 4));
            }
        }

        [Fact]
        public void FilterWalksTheOrdersUntilNoMatchIsLeft()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpJob(api, false);
                orders.Setup(r => r.GetByJobOrderSeq(5, 4, 2, 1)).Returns(new OrderInfo { OrderId = 44, JobId = 5, RecId = 12, OrderSeq = 4 });
                api.Mock<ISubjectDataRepository>().Setup(r => r.GetById(12)).Returns(new SubjectData { SubjectInfoId = 12 });
                var proxy = api.Proxy<IJobOrderProxy>();

                // The filter arguments 2 and 1 are passed unchanged to both the order lookup and
                // the preview lookup.
                Assert.Equal(44, proxy.GetJobOrderInfo(5, 4, 2, 1).CurrentOrder.OrderId);
                orders.Verify(r => r.GetImagePreviews(5, 4, 2, 1));

                // Sequence 5 has no setup, so the lookup yields no order. Because a filter is set,
                // the reply is a message, not an error.
                var exhausted = proxy.GetJobOrderInfo(5, 5, 2, 1);
                Assert.Null(exhausted.CurrentOrder);
                Assert.Equal("There are no more matches for this filter.", exhausted.Message);
                // With no sequence and no filter, the same empty lookup gives a different message,
                // and the null sequence is passed to the repository as is.
                Assert.Equal("No order found for the current job and sequence", proxy.GetJobOrderInfo(5, null, 0, 0).Message);
                orders.Verify(r => r.GetByJobOrderSeq(5, null, 0, 0));
            }
        }

        [Fact]
        public void OrderWithoutSubjectGetsAStoredLinkedSubjectOnlyOnManualEntryJobs()
        {
            using (var api = new ApiHost())
            {
                var orders = SetUpJob(api, true);
                // The factory makes a fresh OrderInfo with RecId 0 on each call, so the second
                // load again finds no subject.
                orders.Setup(r => r.GetByJobOrderSeq(5, null, 0, 0)).Returns(() => new OrderInfo { OrderId = 40, JobId = 5 });
                var stored = new Order { OrderId = 40 };
                orders.Setup(r => r.GetById(40)).Returns(stored);
                SubjectData added = null;
                var subjects = api.Mock<ISubjectDataRepository>();
                subjects.Setup(r => r.Add(It.IsAny<SubjectData>())).Returns<SubjectData>(s => added = s);
                // The commit mimics the database key: the added subject becomes 55.
                api.Mock<IUnitOfWork>().Setup(u => u.Commit()).Callback(() => { if (added != null) added.SubjectInfoId = 55; });
                var proxy = api.Proxy<IJobOrderProxy>();

                var info = proxy.GetJobOrderInfo(5, null, 0, 0);

                // On a data-entry job the subject is added with school 9 and committed. Its id 55
                // is written to the returned subject, to the order info and to the stored order
                // 40.
                Assert.Equal(new[] { 55, 55, 55, 9 }, new[] { info.CurrentSubjectData.SubjectInfoId, info.CurrentOrder.RecId, stored.RecId, added.SchoolId });
                // With no sequence requested, previews are read at sequence 1.
                orders.Verify(r => r.GetImagePreviews(5, 1, 0, 0));

                // With DataEntry false, a subject is still built with school 9, but it is not
                // stored, and its id and the order's RecId stay 0.
                SetUpJob(api, false);
                info = proxy.GetJobOrderInfo(5, null, 0, 0);

                Assert.Equal(new[] { 0, 0, 9 }, new[] { info.CurrentSubjectData.SubjectInfoId, info.CurrentOrder.RecId, info.CurrentSubjectData.SchoolId });
                subjects.Verify(r => r.Add(It.IsAny<SubjectData>()), Times.Once());
            }
        }

        [Fact]
        public void SaveWithoutOrderWritesNothingAndAFailedSaveThrows()
        {
            using (var api = new ApiHost())
            {
                var orders = api.Mock<IOrderRepository>();
                orders.Setup(r => r.Update(It.IsAny<Order>())).Throws(new InvalidOperationException("row locked"));
                var proxy = api.Proxy<IJobOrderProxy>();

                // Without a current order, nothing is written, not even the subject, and nothing
                // commits.
                proxy.Save(new JobOrderInfo { JobId = 5, CurrentSubjectData = new SubjectData { SubjectInfoId = 12 } });

                api.Mock<ISubjectDataRepository>().Verify(r => r.Update(It.IsAny<SubjectData>()), Times.Never());
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Never());
                // Once an order is present, the update failure reaches the caller as an Exception.
                Assert.Throws<Exception>(() => proxy.Save(new JobOrderInfo { JobId = 5, CurrentOrder = new OrderInfo { OrderId = 40 } }));
            }
        }
    }
}
