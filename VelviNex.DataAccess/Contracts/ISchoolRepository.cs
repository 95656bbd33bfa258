/*
 * School repository contract that adds deletion by school id and a listing filtered by pre-order
 * status.
 */
using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.DataAccess.Core;

namespace VelviNex.DataAccess.Contracts
{
    public interface ISchoolRepository : IRepository<School>
    {
        void DeleteSchool(int schoolId);
        List<School> GetSchoolByPreOrderStatus(int accountId, bool isActive = false);
    }
}
