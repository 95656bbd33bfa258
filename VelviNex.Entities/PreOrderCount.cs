/*
 * Plain data holder storing a count for one job.
 */
namespace VelviNex.Entities
{
    public class PreOrderCount
    {
        public int PreOrderCountId { get; set; }
        public int Count { get; set; }
        public int JobId { get; set; }
    }
}
