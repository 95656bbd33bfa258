/*
 * Tests bar-code and job-file imports end to end through the API host, with repository doubles
 * that record what reaches them. JobOrders gives a job's existing orders to the import and
 * collects the orders it updates. It also hands out subject ids from 101 in the order subjects
 * arrive. Timestone builds the import request from compact row strings. The tests check how rows
 * are matched to orders by sequence, which account and school the written rows carry, how many
 * commits happen and how a failing step is reported in the response message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Moq;
using Newtonsoft.Json;
using RestSharp;
using Velvinex.DataAccess.Imports.Contracts;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class ImportApiTests
    {
        [Fact]
        public void ImportingBarcodesHandsTheFileToTheJobAndAnswersFailuresInTheMessage()
        {
            using (var api = new ApiHost())
            {
                // "101\r\n102" is sent as raw text, and the repository must receive it unchanged.
                var request = new BarCodeImportRequest { JobId = 5, StartSequence = 3, BarcodeFileAsText = "101\r\n102" };

                api.Proxy<IBarCodeImportProxyContract>().Import(request);

                // This verify runs before the throwing setup below, so it checks only the first,
                // successful import.
                api.Mock<IJobRepository>().Verify(r => r.BarCodeImport(It.Is<BarCodeImportRequest>(b => b.JobId == 5 && b.StartSequence == 3 && b.BarcodeFileAsText == "101\r\n102")));
                // The failure is set up only after the first call, because setting it earlier
                // would make the first import fail as well.
                api.Mock<IJobRepository>().Setup(r => r.BarCodeImport(It.IsAny<BarCodeImportRequest>())).Throws(new InvalidOperationException("no job 5"));
                // A raw REST call exposes the response body: the failure comes back as a
                // BarCodeImportResponse whose Message is "Error: " plus the exception text, not as
                // a bare error status.
                var response = new RestClient(api.Url).Execute(api.Proxy<IRequestFactory>().CreateRequest("api/barcodeimport", Method.POST, request));
                Assert.Equal("Error: no job 5", JsonConvert.DeserializeObject<BarCodeImportResponse>(response.Content).Message);
                // The proxy reads that same message and raises it as an Exception, so a client
                // calling through the proxy sees the failure thrown.
                Assert.Contains("Error: no job 5", Assert.Throws<Exception>(() => api.Proxy<IBarCodeImportProxyContract>().Import(request)).Message);
            }
        }

        /// <summary>
        /// GetMany applies the service's compiled filter to the given orders, so orders of other
        /// jobs drop out there. Each Import call restarts the id counter, so the first subject of a
        /// batch gets 101, the second 102, and so on. The returned list fills as UpdateOrders is
        /// called and can be checked afterwards.
        /// </summary>
        private static List<Order> JobOrders(ApiHost api, params Order[] orders)
        {
            api.Mock<IOrderRepository>().Setup(r => r.GetMany(It.IsAny<Expression<Func<Order, bool>>>()))
                .Returns((Expression<Func<Order, bool>> where) => orders.Where(where.Compile()));
            api.Mock<ISubjectDataImportRepository>().Setup(r => r.Import(It.IsAny<IEnumerable<SubjectData>>()))
                .Callback((IEnumerable<SubjectData> subjects) => { var id = 100; foreach (var s in subjects) s.SubjectInfoId = ++id; });
            var updated = new List<Order>();
            api.Mock<IOrderImportRepository>().Setup(r => r.UpdateOrders(It.IsAny<IEnumerable<Order>>())).Callback((IEnumerable<Order> o) => updated.AddRange(o));
            return updated;
        }

        /// <summary>
        /// Every request targets job 5, school 8 and account 99, and each file name is the last
        /// name plus ".jpg". Every row needs three fields, so a row with no background still ends
        /// in '|': "Ames|A|" splits to "Ames", "A" and "".
        /// </summary>
        private static ImportJobRequest Timestone(params string[] rows)
        {
            // Each row: last name, package and background, separated by '|'.
            return new ImportJobRequest
            {
                JobId = 5, SchoolId = 8, AccountId = 99,
                ImportOrders = rows.Select(r => r.Split('|')).Select(f => new ImportOrder { FileName = f[0] + ".jpg", LastName = f[0], Package = f[1], Background = f[2] }).ToList()
            };
        }

        [Fact]
        public void ImportingATimestoneFileFillsTheJobsOrdersInSequenceUnderTheAccountTheRequestCarries()
        {
            using (var api = new ApiHost())
            {
                // The orders are passed out of sequence and include one from job 6. Rows must
                // still land on job 5 by sequence: the first row goes to order 11 (sequence 1) and
                // the second to order 12 (sequence 2).
                var updated = JobOrders(api, new Order { OrderId = 12, JobId = 5, Sequence = 2 }, new Order { OrderId = 11, JobId = 5, Sequence = 1 }, new Order { OrderId = 30, JobId = 6, Sequence = 1 });
                var services = new List<OrderService>();
                api.Mock<IOrderServicesImportRepositry>().Setup(r => r.Import(It.IsAny<IEnumerable<OrderService>>())).Callback((IEnumerable<OrderService> s) => services.AddRange(s));

                // The package "A.2//B" is expected to become P1 A with Q1 2 and P2 B with Q2 1.
                // The package "C" becomes P1 C with Q1 1 and no second package. Only Bell has a
                // background.
                var response = api.Proxy<IJobImportProxyContract>().Import(Timestone("Ames|A.2//B|", "Bell|C|Blue"));

                Assert.False(response.IsErrorMessage, response.Message);
                // Subjects are imported in row order, and each takes its school id 8 from the
                // request.
                api.Mock<ISubjectDataImportRepository>().Verify(r => r.Import(It.Is<IEnumerable<SubjectData>>(s => s.Select(d => d.LastName + d.SchoolId).SequenceEqual(new[] { "Ames8", "Bell8" }))));
                // Trace: Ames gets subject 101 and lands on order 11, and Bell gets 102 on order
                // 12. The account is the request's 99. "C10" is P1 C, Q1 1, an empty P2 and Q2 0.
                Assert.Equal(new[] { "11 101 99 A2B1", "12 102 99 C10" }, updated.Select(o => $"{o.OrderId} {o.RecId} {o.AccountId} {o.P1}{o.Q1}{o.P2}{o.Q2}"));
                // The empty background on Ames yields no service. Only Bell's "Blue" becomes a
                // service, with id 1005, on order 12 of job 5.
                Assert.Equal("5 12 1005 Blue", services.Select(s => $"{s.JobId} {s.OrderId} {s.ServiceId} {s.ServiceValueText}").Single());
                // A successful two-row import commits exactly three times.
                api.Mock<IImportUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(3));
            }
        }

        [Fact]
        public void ImportErrorsAreReportedInTheResponseAndStopTheServices()
        {
            using (var api = new ApiHost())
            {
                // Job 5 has an order only at sequence 1, but two rows are imported, so Bell (with
                // a background) has no order at sequence 2.
                JobOrders(api, new Order { OrderId = 11, JobId = 5, Sequence = 1 });
                var proxy = api.Proxy<IJobImportProxyContract>();

                var response = proxy.Import(Timestone("Ames|A|", "Bell|C|Blue"));

                Assert.True(response.IsErrorMessage);
                // That gap counts as one error and is reported in the services step of the
                // response, not thrown to the caller.
                Assert.Equal(1, response.ErrorCount);
                Assert.StartsWith("Error bulk importing oder services records", response.Message);

                // From here every subject import fails, which hits the first import step.
                api.Mock<ISubjectDataImportRepository>().Setup(r => r.Import(It.IsAny<IEnumerable<SubjectData>>())).Throws(new InvalidOperationException("timeout"));
                response = proxy.Import(Timestone("Ames|A|Blue"));

                Assert.True(response.IsErrorMessage);
                Assert.StartsWith("Error bulk importing subjectdata records", response.Message);
                // The message wraps the inner exception as "--> timeout" after the step's own
                // text.
                Assert.EndsWith("--> timeout", response.Message);
                // These counts cover both imports. Orders were updated only by the first import.
                // The services import never ran: the first import's services error arose before
                // that call, and the second import stopped at subject data.
                api.Mock<IOrderImportRepository>().Verify(r => r.UpdateOrders(It.IsAny<IEnumerable<Order>>()), Times.Once());
                api.Mock<IOrderServicesImportRepositry>().Verify(r => r.Import(It.IsAny<IEnumerable<OrderService>>()), Times.Never());
            }
        }
    }
}
