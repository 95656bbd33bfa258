using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads and saves the fields of a school.
    /// </summary>
    public interface ISchoolFieldProxyContract
    {
        List<SchoolField> GetForSchool(int schoolId);
        List<SchoolField> Save(List<SchoolField> schoolFields);
        int Save(SchoolField thisSchoolField);
    }
}
