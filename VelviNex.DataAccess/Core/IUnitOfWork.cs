/*
 * Contract for saving pending changes, either synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace VelviNex.DataAccess.Core
{
    public interface IUnitOfWork
    {
        void Commit();
        Task<int> CommitAsync();
    }
}
