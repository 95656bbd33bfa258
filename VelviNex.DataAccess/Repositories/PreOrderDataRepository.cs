/*
 * Reads read-only pre-order data for a school through a stored procedure, on top of the repository
 * base.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities.ReadOnly;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class PreOrderDataRepository : RepositoryBase<PreOrderData>, IPreOrderDataRepository
    {
        public PreOrderDataRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        /// <summary>
        /// ToList runs the procedure and materializes all rows before returning, so a school with
        /// no pre-orders yields an empty list.
        /// </summary>
        public IEnumerable<PreOrderData> GetBySchool(int schoolId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@schoolId", schoolId)
            };

            return DataContext.Database.SqlQuery<PreOrderData>("dbo.PreOrderDataBySchool @schoolId", parameters.ToArray()).ToList();
        }
    }
}
