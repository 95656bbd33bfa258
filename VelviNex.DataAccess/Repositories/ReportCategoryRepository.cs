/*
 * Report category repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class ReportCategoryRepository : RepositoryBase<ReportCategory>, IReportCategoryRepository
    {
        public ReportCategoryRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
