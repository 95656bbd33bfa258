/*
 * Report field repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class ReportFieldRepository : RepositoryBase<ReportField>, IReportFieldRepository
    {
        public ReportFieldRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
