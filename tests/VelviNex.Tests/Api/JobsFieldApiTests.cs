/*
 * Tests job fields through the proxy: listing a job's fields, reading the joined field list,
 * checking that the field catalog has no repeated ids, and saving. GetForJob is expected to return
 * fields only for a job of the host's account (job 5, account 3). Saving returns the new id from
 * Add or the existing id after Update, with one commit per save.
 */
using System;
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
    public class JobsFieldApiTests
    {
        [Fact]
        public void JobFieldsAreListedAndSavedWithTheirIds()
        {
            using (var api = new ApiHost())
            {
                var fields = api.Mock<IJobsFieldRepository>();
                // Each job has one field row, and HasRows lets the service's filter pick them by
                // job.
                fields.HasRows(new JobsField { JobFieldId = 1, JobId = 5, FieldId = 1003 }, new JobsField { JobFieldId = 2, JobId = 6 });
                fields.Setup(r => r.GetJobFieldList(5)).Returns(new[] { new JobFieldInfo { JobId = 5, FieldName = "Teacher", IsActive = true } });
                // The Add callback mimics a database key by stamping 41 on a new field.
                fields.Setup(r => r.Add(It.IsAny<JobsField>())).Callback<JobsField>(f => f.JobFieldId = 41);
                var jobs = new[] { new Job { JobId = 5, AccountId = 3 }, new Job { JobId = 6, AccountId = 4 } };
                api.Mock<IJobRepository>().Setup(r => r.Get(It.IsAny<Expression<Func<Job, bool>>>())).Returns<Expression<Func<Job, bool>>>(f => jobs.FirstOrDefault(f.Compile()));
                var proxy = api.Proxy<IJobsFieldProxyContract>();

                Assert.Equal(1003, proxy.GetForJob(5).Single().FieldId);
                // Job 6 belongs to account 4, so even its existing field row is not returned.
                Assert.Empty(proxy.GetForJob(6));
                var fieldIds = api.Proxy<IFieldProxyContract>().GetAll().Select(f => f.FieldId);
                // Field ids in the catalog must all differ: the count equals the distinct count.
                Assert.Equal(fieldIds.Count(), fieldIds.Distinct().Count());
                Assert.Equal("Teacher", proxy.GetList(5).Single().FieldName);
                Assert.Equal(41, proxy.Save(new JobsField { JobId = 5, FieldId = 1004, Active = true }));
                // A field with id 2 is updated and keeps its id. The two commits are this update
                // and the add above it.
                Assert.Equal(2, proxy.Save(new JobsField { JobFieldId = 2, JobId = 6, Retain = true }));

                fields.Verify(r => r.Add(It.Is<JobsField>(f => f.JobId == 5 && f.FieldId == 1004 && f.Active)));
                fields.Verify(r => r.Update(It.Is<JobsField>(f => f.JobFieldId == 2 && f.Retain)));
                api.Mock<IUnitOfWork>().Verify(u => u.Commit(), Times.Exactly(2));
            }
        }
    }
}
