/*
 * Client-side school calls without a user name; Save returns an int, and Delete takes the whole
 * School.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads, saves and deletes schools.
    /// </summary>
    public interface ISchoolProxyContract
    {
        int Save(School school);
        IEnumerable<School> GetForAccount(bool isPreOrderFilterEnabled = false);
        School Get(int id);
        void Delete(School school);
    }
}
