/*
 * Plain data holder for one field offered on a pre-order of a given job type, with display name,
 * property name, and required, selected and retained flags.
 */
namespace VelviNex.Entities
{
    public class PreOrderJobField
    {
        public int PreOrderJobFieldId { get; set; }
        public int PreOrderId { get; set; }
        public string PreOrderJobType { get; set; }
        public string DisplayName { get; set; }
        public string PropertyName { get; set; }
        public bool IsRequired { get; set; }
        public bool IsSelected { get; set; }
        public bool IsRetained { get; set; }

    }
}
