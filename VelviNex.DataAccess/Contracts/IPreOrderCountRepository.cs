/*
 * Pre-order count repository contract that adds creation from a school and job id.
 */
using VelviNex.DataAccess.Core;
using VelviNex.Entities;

namespace VelviNex.DataAccess.Contracts
{
    public interface IPreOrderCountRepository : IRepository<PreOrderCount>
    {
        PreOrderCount Create(int schoolId, int jobId);
    }
}
