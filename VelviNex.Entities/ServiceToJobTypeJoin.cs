/*
 * Plain data holder joining a service to a job type by id.
 */
namespace VelviNex.Entities
{
    public class ServiceToJobTypeJoin
    {
        public int ServiceJobTypeId { get; set; }
        public int ServiceId { get; set; }
        public int JobTypeId { get; set; }
    }
}
