using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Lists the sports fields for pre-orders.
    /// </summary>
    public interface IPreOrderSportFieldContract
    {
        IEnumerable<PreOrderJobField> GetFidlds();
    }
}
