/*
 * Tests the school database import endpoint against the import repository and its own unit of
 * work. Rows are passed on in order, Import returns the number of rows imported, and large inputs
 * go in batches of 1000 with one commit per batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Velvinex.DataAccess.Imports.Contracts;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class SchoolDatabaseImportApiTests
    {
        [Fact]
        public void ASchoolDatabaseIsImportedAndCommitted()
        {
            using (var api = new ApiHost())
            {
                var subjects = new[] { new SubjectData { SchoolId = 8, LastName = "Lee" }, new SubjectData { SchoolId = 8, LastName = "Kim" } };

                // Two rows fit in one batch, so one Import call, one commit and a count of 2 are
                // expected.
                Assert.Equal(2, api.Proxy<ISchoolDatabaseProxyContract>().Import(subjects));

                api.Mock<ISchoolDatabaseImportRepository>().Verify(r => r.Import(It.Is<IEnumerable<SubjectData>>(s => s.Select(x => x.LastName).SequenceEqual(new[] { "Lee", "Kim" }))));
                api.Mock<IImportUnitOfWork>().Verify(u => u.Commit(), Times.Once);
            }
        }

        [Fact]
        public void ImportGoesInBatchesOf1000AndStopsAtTheFirstFailedBatch()
        {
            using (var api = new ApiHost())
            {
                var batches = new List<int>();
                var import = api.Mock<ISchoolDatabaseImportRepository>();
                import.Setup(r => r.Import(It.IsAny<IEnumerable<SubjectData>>())).Callback<IEnumerable<SubjectData>>(s => batches.Add(s.Count()));
                var proxy = api.Proxy<ISchoolDatabaseProxyContract>();

                // 2500 rows split into batches of 1000, 1000 and 500. Each batch is committed, and
                // the full count is returned.
                Assert.Equal(2500, proxy.Import(Enumerable.Range(0, 2500).Select(i => new SubjectData { SchoolId = 8 })));
                Assert.Equal(new[] { 1000, 1000, 500 }, batches);
                api.Mock<IImportUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(3));

                import.Setup(r => r.Import(It.IsAny<IEnumerable<SubjectData>>())).Throws(new InvalidOperationException("bad row"));

                // With Import throwing, the first batch fails and no later batch is tried. Import
                // calls go from 3 to 4 only, commits stay at 3, and the result is 0 rather than a
                // partial count.
                Assert.Equal(0, proxy.Import(Enumerable.Range(0, 2500).Select(i => new SubjectData { SchoolId = 8 })));
                import.Verify(r => r.Import(It.IsAny<IEnumerable<SubjectData>>()), Times.Exactly(4));
                api.Mock<IImportUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(3));
            }
        }
    }
}
