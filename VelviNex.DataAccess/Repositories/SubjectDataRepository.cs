/*
 * Reads subject data through stored procedures instead of the generic query methods. GetByJob
 * passes a single job id. SearchJob and SeachSchool build the same optional name and record-id
 * parameters, differing only in whether a job id is sent and which procedure runs. Each call
 * materializes its results with ToList, so the SQL has executed before the method returns.
 */
using VelviNex.DataAccess.Core;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities;
using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class SubjectDataRepository : RepositoryBase<SubjectData>, ISubjectDataRepository
    {
        public SubjectDataRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        /// <summary>
        /// Returns whatever rows the procedure yields for the job, mapped by column name onto
        /// JobOrderSubjectDataInfo.
        /// </summary>
        public IEnumerable<JobOrderSubjectDataInfo> GetByJob(int id)
        {
            // SqlClient adds the missing @ prefix, so the name jobID binds to @jobID in the
            // command text.
            var parameterList = new List<SqlParameter>()
            {
                new SqlParameter("jobID", id)
            };

            return DataContext.Database.SqlQuery<JobOrderSubjectDataInfo>(
                "exec SubjectDataGetByJob @jobID",
                parameterList.ToArray()).ToList();
        }

        public IEnumerable<SubjectSearchInfo> SearchJob(SubjectSearchRequest searchRequest)
        {
            // A null request returns null rather than an empty list, so callers must check before
            // enumerating.
            if (searchRequest == null)
            {
                return null;
            }

            // Parameters bind by name, not position, so the order of the Add calls below need not
            // match the order in this text.
            var sql = @"[dbo].[SubjectSearchJob] @jobId,  @schoolId, @firstName, @lastName, @recId";

            var params_ = new List<SqlParameter>()
                        {
                            new SqlParameter("jobId", searchRequest.JobId),
                            new SqlParameter("schoolId", searchRequest.SchoolId),
                        };

            // Blank or whitespace-only names are sent as DBNull.Value, because a parameter whose
            // value is null is not sent at all. For example, a LastName of three spaces reaches
            // the procedure as SQL NULL, the same as no last name.
            if (string.IsNullOrWhiteSpace(searchRequest.LastName))
            {
                params_.Add(new SqlParameter("lastName", System.DBNull.Value));
            }
            else
            {
                params_.Add(new SqlParameter("lastName", searchRequest.LastName));
            }

            // Same rule as the last name: an empty or whitespace first name becomes SQL NULL.
            if (string.IsNullOrWhiteSpace(searchRequest.FirstName))
            {
                params_.Add(new SqlParameter("firstName", System.DBNull.Value));
            }
            else
            {
                params_.Add(new SqlParameter("firstName", searchRequest.FirstName));
            }

            // RecId is nullable; its value is sent when present, otherwise SQL NULL.
            if (searchRequest.RecId != null)
            {
                params_.Add(new SqlParameter("recid", searchRequest.RecId.Value));
            }
            else
            {
                params_.Add(new SqlParameter("recid", System.DBNull.Value));
            }


            // Rows are mapped by column name onto SubjectSearchInfo and listed before returning.
            return DataContext.Database.SqlQuery<SubjectSearchInfo>(sql, params_.ToArray()).ToList();
        }

        /// <summary>
        /// Mirrors SearchJob, including the null-request result and the NULL rules for blank names
        /// and a missing RecId. It sends no job id and calls the school-wide procedure instead.
        /// </summary>
        public IEnumerable<SubjectSearchInfo> SeachSchool(SubjectSearchRequest searchRequest)
        {
            if (searchRequest == null)
            {
                return null;
            }

            var sql = @"[dbo].[SubjectSearchSchool] @schoolId, @firstName, @lastName, @recId";

            var params_ = new List<SqlParameter>()
                        {
                            new SqlParameter("schoolId", searchRequest.SchoolId),
                        };

            // Whitespace-only or empty last names go to the procedure as SQL NULL.
            if (string.IsNullOrWhiteSpace(searchRequest.LastName))
            {
                params_.Add(new SqlParameter("lastName", System.DBNull.Value));
            }
            else
            {
                params_.Add(new SqlParameter("lastName", searchRequest.LastName));
            }

            if (string.IsNullOrWhiteSpace(searchRequest.FirstName))
            {
                params_.Add(new SqlParameter("firstName", System.DBNull.Value));
            }
            else
            {
                params_.Add(new SqlParameter("firstName", searchRequest.FirstName));
            }

            // A missing RecId is sent as SQL NULL so the procedure always receives all four
            // parameters.
            if (searchRequest.RecId != null)
            {
                params_.Add(new SqlParameter("recid", searchRequest.RecId.Value));
            }
            else
            {
                params_.Add(new SqlParameter("recid", System.DBNull.Value));
            }


            // Results are materialized immediately, so the query runs while the shared context is
            // still available.
            return DataContext.Database.SqlQuery<SubjectSearchInfo>(sql, params_.ToArray()).ToList();
        }

    }
}
