/*
 * Print size repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PrintSizeRepository : RepositoryBase<PrintSize>, IPrintSizeRepository
    {
        public PrintSizeRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
