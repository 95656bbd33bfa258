/*
 * Groups a subject's SubjectData with an Order and a sequence of OrderServiceInfo rows.
 */
using VelviNex.Entities;
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly
{
    public class OrderSubjectDataWithPreOrder
    {
        public SubjectData SubjectData { get; set; }
        public Order Order { get; set; }
        public IEnumerable<OrderServiceInfo> OrderServices { get; set; }
    }
}
