/*
 * Holds JobsField entities through the repository base and adds a procedure-backed list of field
 * info for one job.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class JobsFieldRepository : RepositoryBase<JobsField>, IJobsFieldRepository
    {
        public JobsFieldRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        public IEnumerable<JobFieldInfo> GetJobFieldList(int jobId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@JobId", jobId)
            };

            // The query is returned without ToList, so it runs only when the caller enumerates it,
            // and it runs again on each enumeration.
            return DataContext.Database.SqlQuery<JobFieldInfo>("[dbo].[JobFieldListGetByJobId] @JobId", parameters.ToArray());
        }
    }
}
