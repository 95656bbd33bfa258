/*
 * Printer offset repository that uses only the inherited generic operations.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class PrinterOffsetRepository : RepositoryBase<PrinterOffset>, IPrinterOffsetRepository
    {
        public PrinterOffsetRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
    }
}
