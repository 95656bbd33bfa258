/*
 * Pairs a subject's SubjectData with an Order.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class SlateOrder
    {
        public SubjectData SubjectData { get; set; }
        public Order Order { get; set; }
    }
}
