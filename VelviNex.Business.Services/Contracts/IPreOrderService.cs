using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads and saves pre-orders and checks their passwords.
    /// </summary>
    public interface IPreOrderService
    {
        PreOrder Get(int id, string username);
        void Save(PreOrder value, string username);
        bool IsDuplicatePassword(string password, string username);
        IEnumerable<PreOrder> GetByPassword(string pw, string studioId);
    }
}
