namespace Velvinex.DataAccess.Imports.Core
{
    public interface IImportUnitOfWork
    {
        /// <summary>
        /// Saves what the import repositories that share the context have queued.
        /// </summary>
        void Commit();
    }
}
