/*
 * Plain data holder joining a school to a field, with active and retain flags.
 */
namespace VelviNex.Entities
{
    public class SchoolField
    {
        public int SchoolFieldId { get; set; }
        public int SchoolId { get; set; }
        public int FieldId { get; set; }
        public bool Active { get; set; }
        public bool Retain { get; set; }
    }
}
