/*
 * Handles job data in two ways: through base repository queries on Job, and through raw stored
 * procedure calls on the context's Database. Each procedure method builds its SqlParameter list
 * and names those parameters in the SQL text. Only GetJobDetailReport uses both paths, loading the
 * Job through the base class and its detail rows through a procedure.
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
    public class JobRepository : RepositoryBase<Job>, IJobRepository
    {
        public JobRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        /// <summary>
        /// ExecuteSqlCommand runs at once; the job and account ids are passed together to
        /// JobDelete.
        /// </summary>
        public void DeleteStoredProc(int jobId, int accountId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@JobId", jobId),
                new SqlParameter("@AccountId", accountId)
            };

            DataContext.Database.ExecuteSqlCommand("JobDelete @JobId, @AccountId", parameters.ToArray());
        }

        public JobInfo GetJobInfoById(int jobId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@JobID", jobId)
            };

            // Null when the procedure returns no row for this job.
            return DataContext.Database.SqlQuery<JobInfo>("JobInfoGetByID @JobID", parameters.ToArray()).FirstOrDefault();
        }

        /// <summary>
        /// Returns an empty report, with Job and Details unset, unless the job exists and the
        /// procedure returns at least one detail row.
        /// </summary>
        public JobDetailReport GetJobDetailReport(int jobId)
        {
            var model = new JobDetailReport();
            var job = GetById(jobId);

            // Fills a missing School from JobName, so a job with School "" and JobName "Spring"
            // reports School "Spring".
            if (job != null && string.IsNullOrEmpty(job.School))
            {
                job.School = job.JobName;
            }

            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@JobID", jobId)
            };

            // ToArray runs the query once, so the Any check below does not run it again.
            var details = DataContext.Database.SqlQuery<JobDetail>("dbo.OrderDetails @JobID", parameters.ToArray()).ToArray();

            if (job != null && details.Any())
            {
                model.Job = job;
                model.Details = details;
            }

            return model;
        }

        /// <summary>
        /// Sends the whole barcode file text as one parameter, together with the start sequence;
        /// the procedure parses and applies it.
        /// </summary>
        public void BarCodeImport(BarCodeImportRequest barCodeImportRequest)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@jobId", barCodeImportRequest.JobId),
                new SqlParameter("@barCodes", barCodeImportRequest.BarcodeFileAsText),
                new SqlParameter("@startPosition", barCodeImportRequest.StartSequence)
            };

            DataContext.Database.ExecuteSqlCommand("[dbo].[ImportRecIdFromBarCodeFile] @jobId, @barCodes, @startPosition", parameters.ToArray());
        }
    }
}
