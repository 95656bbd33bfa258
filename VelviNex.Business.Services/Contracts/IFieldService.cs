using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads the fields.
    /// </summary>
    public interface IFieldService
    {
        IEnumerable<Field> GetAll();
    }
}
