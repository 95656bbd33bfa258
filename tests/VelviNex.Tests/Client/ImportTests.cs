/*
 * Covers three client import paths: checking a folder before queuing an image import, barcode file
 * import through BarCodeImportHelper, and Timestone CSV import through TimeStoneImportHelper.
 * xUnit builds a new instance for each test, so every test gets its own temp folder, which the
 * constructor creates and Dispose deletes. Write places files in that folder. The repository mocks
 * behind ApiHost capture what each helper sends, so the asserts check the rows that reach the
 * repositories rather than the helpers' internals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Moq;
using Velvinex.DataAccess.Imports.Contracts;
using VelviNex.Client.Contracts;
using VelviNex.Client.Image;
using VelviNex.Client.JobOrder;
using VelviNex.Core.Common.Contracts;
using VelviNex.Core.FileReader;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Facotry.Services;
using VelviNex.Tests.Api;
using Xunit;

namespace VelviNex.Tests.Client
{
    public sealed class ImportTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, and the random Guid keeps test
        /// instances that run in parallel from sharing a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vnx-import-" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes nested files that Write created, such as
            // roll2/0001.jpg.
            Directory.Delete(_folder, true);
        }

        private string Write(string name, string text)
        {
            var path = Path.Combine(_folder, name);
            // Creates any subfolder named in the path first, so a name like roll2/0001.jpg can be
            // written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void AFolderCanBeQueuedForImageImportOnlyWhenItHoldsImagesItself()
        {
            var missing = ImageFileValidator.ValidateFolder(Path.Combine(_folder, "none"));
            Assert.False(missing.IsValid);
            Assert.Contains("does not exist", missing.Message);
            // A cancelled folder dialog hands over an empty path.
            Assert.False(ImageFileValidator.ValidateFolder("").IsValid);

            Write("notes.txt", "x");
            // The only .jpg sits in the subfolder roll2, and the next assert expects the folder to
            // be rejected, so images must be directly in the folder.
            Write(Path.Combine("roll2", "0001.jpg"), "x");
            var noImages = ImageFileValidator.ValidateFolder(_folder);
            Assert.False(noImages.IsValid);
            Assert.Contains("no .jpg, .tif or .png images", noImages.Message);

            // One .png at the top level is enough to make the folder valid.
            Write("0001.png", "x");
            Assert.True(ImageFileValidator.ValidateFolder(_folder).IsValid);
        }

        [Fact]
        public void BarcodeFilesOfANewJobFillItsOrdersFromSequenceOneFileAfterFile()
        {
            using (var api = new ApiHost())
            {
                var imported = new List<string>();
                // Records job id, start sequence and joined text for each call, so the assert
                // checks both the values and the order of the files.
                api.Mock<IJobRepository>().Setup(r => r.BarCodeImport(It.IsAny<BarCodeImportRequest>()))
                    .Callback((BarCodeImportRequest b) => imported.Add($"{b.JobId} {b.StartSequence} {b.BarcodeFileAsText}"));
                var helper = new BarCodeImportHelper(api.Proxy<IBarCodeImportProxyContract>(), new DelimitedTextReader(), new TextReaderConverter(), Mock.Of<ILogger>());

                // Expected trace: a.txt gives "101,102,103" starting at 1, with its blank line
                // dropped and the lines joined by commas; it holds three barcodes, so b.txt starts
                // at 1 + 3 = 4.
                helper.Import(5, new List<string> { Write("a.txt", "101,102\r\n\r\n103\r\n"), Write("b.txt", "104\r\n105") });

                Assert.Equal(new[] { "5 1 101,102,103", "5 4 104,105" }, imported);
            }
        }

        [Fact]
        public void ATimestoneFileBecomesTheSubjectsAndPackagesOfTheJobsOrdersInFileOrder()
        {
            using (var api = new ApiHost())
            {
                // Compiles the query and runs it over a one-job array, so any filter other than
                // job 5 gets null.
                api.Mock<IJobRepository>().Setup(r => r.Get(It.IsAny<Expression<Func<Job, bool>>>()))
                    .Returns((Expression<Func<Job, bool>> where) => new[] { new Job { JobId = 5, SchoolId = 8, AccountId = 3 } }.FirstOrDefault(where.Compile()));
                var orders = new[] { new Order { OrderId = 11, JobId = 5, Sequence = 1 }, new Order { OrderId = 12, JobId = 5, Sequence = 2 } };
                // The same Order objects are read back at the later asserts, so the expected
                // RecId, AccountId and package values only hold if the helper writes them onto
                // these instances.
                api.Mock<IOrderRepository>().Setup(r => r.GetMany(It.IsAny<Expression<Func<Order, bool>>>()))
                    .Returns((Expression<Func<Order, bool>> where) => orders.Where(where.Compile()));
                var subjects = new List<SubjectData>();
                // Gives subjects ids 100, 101, … in the order they arrive, like database keys.
                // Those ids must reappear as the orders' RecId, so subjects are imported before
                // orders are linked.
                api.Mock<ISubjectDataImportRepository>().Setup(r => r.Import(It.IsAny<IEnumerable<SubjectData>>()))
                    .Callback((IEnumerable<SubjectData> s) => { foreach (var d in s) { d.SubjectInfoId = 100 + subjects.Count; subjects.Add(d); } });
                var services = new List<OrderService>();
                api.Mock<IOrderServicesImportRepositry>().Setup(r => r.Import(It.IsAny<IEnumerable<OrderService>>())).Callback((IEnumerable<OrderService> s) => services.AddRange(s));
                var helper = new TimeStoneImportHelper(new DelimitedTextReader(), new ImportOrderFacotryService(), api.Proxy<IJobProxyContract>(), api.Proxy<IJobImportProxyContract>());

                var response = helper.Import(5, Write("orders.csv",
                    "FileName,ShootKey,StudentId,FirstName,LastName,Background,Teacher,Grade,Room,Team,Personalize,Retouch,Package,Email\r\n" +
                    "0001.jpg,K1,S1,Ann,Ames,,Ford,3,12,,,r,A.2//B,ann@example.com\r\n" +
                    "0002.jpg,K1,S2,Bo,\"Bell, Jr\",Blue,Ford,3,12,,,,C,\r\n"), true);

                Assert.False(response.IsErrorMessage, response.Message);
                // Custom1 carries the ShootKey and SchoolId comes from job 5; the quoted "Bell,
                // Jr" stays one field even though it holds a comma.
                Assert.Equal(new[] { "Ann Ames S1 K1 8", "Bo Bell, Jr S2 K1 8" }, subjects.Select(s => $"{s.FirstName} {s.LastName} {s.StudentId} {s.Custom1} {s.SchoolId}"));
                // "A.2//B" splits on "//" into A with quantity 2 and B with the default 1; "C"
                // gives C1, with P2 empty and Q2 zero. AccountId 3 comes from the job.
                Assert.Equal(new[] { "100 3 A2B1", "101 3 C10" }, orders.Select(o => $"{o.RecId} {o.AccountId} {o.P1}{o.Q1}{o.P2}{o.Q2}"));
                // Row one's retouch "r" becomes service 1002 with text "1"; row two's Background
                // Blue becomes service 1005; empty columns give no service.
                Assert.Equal(new[] { "11 1002 1", "12 1005 Blue" }, services.Select(s => $"{s.OrderId} {s.ServiceId} {s.ServiceValueText}"));

                // A record short of the 14 Timestone columns stops the import before anything is sent.
                Assert.Throws<IndexOutOfRangeException>(() => helper.Import(5, Write("short.csv", "0003.jpg,K1,S3\r\n"), false));
                // Exactly one call means the first import sent its subjects and the short file
                // threw before sending any.
                api.Mock<ISubjectDataImportRepository>().Verify(r => r.Import(It.IsAny<IEnumerable<SubjectData>>()), Times.Once());
            }
        }
    }
}
