using System.Collections.Generic;
using VelviNex.Entities;

namespace Velvinex.DataAccess.Imports.Contracts
{
    public interface IOrderServicesImportRepositry
    {
        /// <summary>
        /// Queues the order services as new rows.
        /// </summary>
        void Import(IEnumerable<OrderService> orderServices);
    }
}
