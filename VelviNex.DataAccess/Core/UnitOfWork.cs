/*
 * Saves pending changes on the context obtained from the injected factory. Repositories built from
 * the same factory instance share that context, so Commit persists whatever they added, updated or
 * deleted.
 */
using System.Data.Entity;
using System.Threading.Tasks;

namespace VelviNex.DataAccess.Core
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly IDatabaseFactory _databaseFactory;
        private DbContext _dataContext;

        public UnitOfWork(IDatabaseFactory databaseFactory)
        {
            _databaseFactory = databaseFactory;
        }

        protected DbContext DataContext
        {
            // The context is fetched on first use and then cached, so Commit and CommitAsync
            // always act on the same instance.
            get { return _dataContext ?? (_dataContext = _databaseFactory.Get()); }
        }

        public void Commit()
        {
            DataContext.SaveChanges();
        }

        public async Task<int> CommitAsync()
        {
            return await DataContext.SaveChangesAsync();
        }
    }
}
