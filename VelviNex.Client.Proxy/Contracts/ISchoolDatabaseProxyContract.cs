using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Imports a school's subject records.
    /// </summary>
    public interface ISchoolDatabaseProxyContract
    {
        int Import(IEnumerable<SubjectData> subjectDatas);
    }
}
