/*
 * Repository contract for pre-order job fields that adds a query for the sport field definitions.
 */
using System.Collections.Generic;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IPreOrderJobFieldRepository : IRepository<PreOrderJobField>
    {
        IEnumerable<PreOrderJobField> GetSportFields();
    }
}
