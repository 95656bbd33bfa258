using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads a school's pre-orders, keyed by SubjectDataId.
    /// </summary>
    public interface IPreOrderDataService
    {
        Dictionary<int, List<PreOrderData>> GetBySchool(int schoolId);
    }
}
