/*
 * Reads pre-order sport field definitions with raw SQL. The rows are mapped by column name onto
 * PreOrderJobField and materialized immediately with ToList.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PreOrderJobFieldRepository : RepositoryBase<PreOrderJobField>, IPreOrderJobFieldRepository
    {
        public PreOrderJobFieldRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<PreOrderJobField> GetSportFields()
        {
            // The query takes no parameters, so this list stays empty.
            var parameterList = new List<SqlParameter>();

            var sql = @"
SELECT[PreOrderJobFieldId]
      ,[PreOrderId]
      ,[PreOrderJobType]
      ,[DisplayName]
      ,[PropertyName]
      ,[IsSelected]
      ,[IsRequired]
      ,cast(0 as bit) as [IsRetained]
  FROM[dbo].[PreOrderSportFieldInfo]";

            // The view has no IsRetained column, so the SQL supplies a bit constant of zero. This
            // makes every returned field's IsRetained false.
            return DataContext.Database.SqlQuery<PreOrderJobField>(sql, parameterList.ToArray()).ToList();
        }
    }
}
