/*
 * Tests the school field endpoints: listing a school's fields, saving a list with one AddRange,
 * and saving a single field by Add when it is new or by Update when it already has a key.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using VelviNex.Client.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Api
{
    public class SchoolFieldApiTests
    {
        [Fact]
        public void SchoolFieldsAreListedAndSavedAsAListOrOneByOne()
        {
            using (var api = new ApiHost())
            {
                var fields = api.Mock<ISchoolFieldRepository>();
                // Of the two rows given, only the first is on school 8, so GetForSchool(8) is
                // expected to yield FieldId 1003 alone.
                fields.HasRows(new SchoolField { SchoolFieldId = 1, SchoolId = 8, FieldId = 1003 }, new SchoolField { SchoolFieldId = 2, SchoolId = 9 });
                fields.Setup(r => r.Add(It.IsAny<SchoolField>())).Returns<SchoolField>(f => { f.SchoolFieldId = 15; return f; });
                var proxy = api.Proxy<ISchoolFieldProxyContract>();

                Assert.Equal(1003, proxy.GetForSchool(8).Single().FieldId);
                // A list save is expected to return the saved fields in request order.
                var saved = proxy.Save(new List<SchoolField> { new SchoolField { SchoolId = 8, FieldId = 1004 }, new SchoolField { SchoolId = 8, FieldId = 1005 } });
                Assert.Equal(new[] { 1004, 1005 }, saved.Select(f => f.FieldId));
                // A new field returns the key that Add assigns (15). An existing field keeps its
                // own key 1 and goes through Update.
                Assert.Equal(15, proxy.Save(new SchoolField { SchoolId = 8, FieldId = 1006 }));
                Assert.Equal(1, proxy.Save(new SchoolField { SchoolFieldId = 1, SchoolId = 8, FieldId = 1003, Retain = true }));

                fields.Verify(r => r.AddRange(It.Is<IEnumerable<SchoolField>>(l => l.Count() == 2)));
                fields.Verify(r => r.Add(It.Is<SchoolField>(f => f.FieldId == 1006)));
                fields.Verify(r => r.Update(It.Is<SchoolField>(f => f.SchoolFieldId == 1 && f.Retain)));
                // One commit for the list and one for each single save.
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(3));
            }
        }
    }
}
