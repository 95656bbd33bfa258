using VelviNex.DataAccess.Core;

namespace Velvinex.DataAccess.Imports.Core
{
    /// <summary>
    /// Commits the factory's context, as UnitOfWork does, for the import repositories.
    /// </summary>
    public class ImportUnitOfWork : UnitOfWork, IImportUnitOfWork
    {
        public ImportUnitOfWork(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }
    }
}
