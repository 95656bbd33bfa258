using System.Collections.Generic;
using Velvinex.DataAccess.Imports.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Repositories
{
    /// <summary>
    /// Adds the given subject objects themselves, so Commit fills in their keys.
    /// </summary>
    public class SubjectDataImportRepository : RepositoryBase<SubjectData>, ISubjectDataImportRepository
    {
        public SubjectDataImportRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        public void Import(IEnumerable<SubjectData> subjectDatas)
        {
            AddRange(subjectDatas);
        }
    }
}
