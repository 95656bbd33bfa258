/*
 * Exposes Folder entities through the repository base and adds no members of its own.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Repositories
{
    public class FolderRepository : RepositoryBase<Folder>, IFolderRepository
    {
        public FolderRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }
    }
}
