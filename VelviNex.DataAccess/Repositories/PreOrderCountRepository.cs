/*
 * Records a pre-order count for a job: a stored procedure supplies the count and the base Add
 * stores it.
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
    public class PreOrderCountRepository : RepositoryBase<PreOrderCount>, IPreOrderCountRepository
    {
        public PreOrderCountRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        /// <summary>
        /// The count is taken per school, and jobId is only stored on the new row. FirstOrDefault
        /// gives 0 when the procedure returns no row. SaveChanges persists the row before the
        /// method returns.
        /// </summary>
        public PreOrderCount Create(int schoolId, int jobId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@schoolID", schoolId)
            };

            var count = DataContext.Database.SqlQuery<int>("dbo.CountPreorders @schoolID",parameters.ToArray()).ToList().FirstOrDefault();

            var model = new PreOrderCount()
            {
                JobId = jobId,
                Count = count
            };

            var result = Add(model);

            DataContext.SaveChanges();

            return result;
        }
    }
}
