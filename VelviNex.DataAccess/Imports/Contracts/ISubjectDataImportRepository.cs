using System.Collections.Generic;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Contracts
{
    public interface ISubjectDataImportRepository
    {
        /// <summary>
        /// Queues the subjects as new rows; after Commit each given object holds its SubjectInfoId.
        /// </summary>
        void Import(IEnumerable<SubjectData> subjectDatas);
    }
}
