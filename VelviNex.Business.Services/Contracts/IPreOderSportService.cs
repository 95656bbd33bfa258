using System.Collections.Generic;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads the sport pre-order fields and saves a sports pre-order job.
    /// </summary>
    public interface IPreOderSportService
    {
        IEnumerable<PreOrderJobField> GetFields();
        void SavePreOrder(PreOrderSportsJobInfo preOrderSportsJobInfo, string userName);
    }
}
