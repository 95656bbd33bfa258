/*
 * Tests NotPhotographedReporter for job 5 at school 8. HasRows seeds the repositories behind
 * ApiHost. The reporter counts the school's subjects that have no order in the job, reports the
 * count through the message box, and writes those subjects to the CSV through DataTableWriter.
 */
using System.IO;
using Moq;
using VelviNex.Client;
using VelviNex.Client.Contracts;
using VelviNex.Client.Reports;
using VelviNex.Core.FileWriter;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using VelviNex.Tests.Api;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class ReportTests
    {
        [Fact]
        public void SubjectsOfTheSchoolWithNoOrderInTheJobAreCountedAndWrittenToTheCsv()
        {
            using (var api = new ApiHost())
            {
                api.Mock<ISchoolRepository>().Setup(r => r.GetById(8)).Returns(new School { SchoolId = 8, AccountId = 3, SchoolName = "Oak" });
                // Subject 40 belongs to school 9, so the total is 3, not 4.
                api.Mock<ISubjectDataRepository>().HasRows(
                    new SubjectData { SubjectInfoId = 30, SchoolId = 8, LastName = "Lee" },
                    new SubjectData { SubjectInfoId = 31, SchoolId = 8, LastName = "Kim", FirstName = "Bo \"Bobby\"", Grade = "5", StudentId = "S-31", Teacher = "Ray", Homeroom = "A3" },
                    new SubjectData { SubjectInfoId = 32, SchoolId = 8, LastName = "Park" },
                    new SubjectData { SubjectInfoId = 40, SchoolId = 9, LastName = "Cho" });
                // Subject 30 has two orders in job 5 and is counted once; order 3 links no
                // subject; order 4 links subject 32 but in job 6, so 32 still counts as not
                // photographed.
                api.Mock<IOrderRepository>().HasRows(
                    new Order { OrderId = 1, JobId = 5, AccountId = 3, RecId = 30 },
                    new Order { OrderId = 2, JobId = 5, AccountId = 3, RecId = 30 },
                    new Order { OrderId = 3, JobId = 5, AccountId = 3 },
                    new Order { OrderId = 4, JobId = 6, AccountId = 3, RecId = 32 });
                var messages = new Mock<IMessageBoxService>();
                var file = Path.GetTempFileName();

                new NotPhotographedReporter(new Job { JobId = 5, SchoolId = 8 }, api.Proxy<ISchoolProxyContract>(), api.Proxy<ISubjectDataProxyContract>(),
                    api.Proxy<IOrderProxyContract>(), messages.Object, new DataTableWriter()).Save(file);

                // 2 of 3: subjects 31 and 32.
                messages.Verify(m => m.Show("Out of 3 subjects, 2 not photographed."));
                // Every field is quoted, embedded quotes are doubled, and missing values become
                // empty quoted fields.
                Assert.Equal(new[]
                {
                    "\"LastName\",\"FirstName\",\"Grade\",\"StudentId\",\"Teacher\",\"Homeroom\"",
                    "\"Kim\",\"Bo \"\"Bobby\"\"\",\"5\",\"S-31\",\"Ray\",\"A3\"",
                    "\"Park\",\"\",\"\",\"\",\"\",\"\""
                }, File.ReadAllLines(file));
                File.Delete(file);
            }
        }
    }
}
