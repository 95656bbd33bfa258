/*
 * Lazily creates one VelviNexDbContext on the first Get and returns that same instance afterwards,
 * so all users of one factory share a context. DisposeCore releases it only if it was created.
 */
using System.Data.Entity;

namespace VelviNex.DataAccess.Core
{
    public class DatabaseFactory : Disposable, IDatabaseFactory
    {
        private VelviNexDbContext _velviNexDbContext;

        protected override void DisposeCore()
        {
            if (_velviNexDbContext != null)
                _velviNexDbContext.Dispose();
        }

        public DbContext Get()
        {
            return _velviNexDbContext ?? (_velviNexDbContext = new VelviNexDbContext());
        }
    }
}
