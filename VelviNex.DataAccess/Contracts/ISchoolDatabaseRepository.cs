/*
 * Contract for bulk import of subject data records; it has no generic CRUD.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface ISchoolDatabaseRepository
    {
        void Import(IEnumerable<SubjectData> schoolDatabase);
    }
}
