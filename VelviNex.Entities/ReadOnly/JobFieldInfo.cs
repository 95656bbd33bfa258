/*
 * Plain data holder for one of a job's fields by name, with active and retain flags and the
 * retained value as text.
 */
namespace VelviNex.Entities.ReadOnly
{
    public class JobFieldInfo
    {
        public int JobId { get; set; }
        public string FieldName { get; set; }
        public bool IsActive { get; set; }
        public bool IsRetain { get; set; }
        public string RetainValue { get; set; }
    }
}
