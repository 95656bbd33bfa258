/*
 * Declares PreOrderSportsField data access with only the generic repository's members.
 */
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IPreOrderSportsFieldRepository : IRepository<PreOrderSportsField>
    {
    }
}
