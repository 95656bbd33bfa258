using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Lists the known fields.
    /// </summary>
    public interface IFieldProxyContract
    {
        IEnumerable<Field> GetAll();
    }
}
