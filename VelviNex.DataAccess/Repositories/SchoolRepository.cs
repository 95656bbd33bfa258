/*
 * Adds two stored-procedure operations to the generic school repository. Both go through
 * DataContext.Database directly rather than through the tracked entity set.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class SchoolRepository : RepositoryBase<School>, ISchoolRepository
    {
        public SchoolRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        public void DeleteSchool(int schoolId)
        {
            // ExecuteSqlCommand runs at once, outside change tracking, so the delete takes effect
            // without calling Commit. Any School entity already loaded in the shared context is
            // not removed from it.
            DataContext.Database.ExecuteSqlCommand("SchoolsDelete @schoolId",
                new SqlParameter("@schoolId", schoolId)
                );
        }

        public List<School> GetSchoolByPreOrderStatus(int accountId, bool isActive = false)
        {
            // isActive is sent as a SQL bit; when omitted it defaults to false.
            var parameterList = new List<SqlParameter>()
            {
                new SqlParameter("@schoolId", accountId),
                new SqlParameter("@preOrderStatus",isActive)
            };

            // The rows are mapped by column name onto School and materialized with ToList before
            // the method returns.
            return DataContext.Database.SqlQuery<School>(
                "exec SelectSchoolByPreOrderStatus @schoolId, @preOrderStatus",
                parameterList.ToArray()).ToList();
        }
    }
}
