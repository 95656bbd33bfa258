using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the fields of a school.
    /// </summary>
    public interface ISchoolFieldService
    {
        void Delete(SchoolField value);
        List<SchoolField> GetBySchoolId(int id);
        List<SchoolField> Save(List<SchoolField> values);
        SchoolField Save(SchoolField value);
    }
}
