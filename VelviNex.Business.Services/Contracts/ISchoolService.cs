using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads, saves and deletes the schools of the signed-in account.
    /// </summary>
    public interface ISchoolService
    {
        void Delete(int schoolId, string username);
        IEnumerable<School> GetForAccount(string userName, bool isPreOrderFilterEnabled = false);
        School GetById(int schoolId);
        void Save(School school, string username);
    }
}
