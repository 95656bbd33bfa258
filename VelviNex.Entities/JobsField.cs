/*
 * Plain data holder joining a job to a field, with active and retain flags for that job.
 */
namespace VelviNex.Entities
{
    public class JobsField
    {
        public int JobFieldId { get; set; }
        public int JobId { get; set; }
        public int FieldId { get; set; }
        public bool Active { get; set; }
        public bool Retain { get; set; }
    }
}
