/*
 * Plain data holder for one field definition: name, title, active and retain flags, a control
 * width kept as text, a sort order, and Event, Underclass and Sports flags.
 */
namespace VelviNex.Entities
{
    public class Field
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public string FieldTitle { get; set; }
        public bool FieldActive { get; set; }
        public bool Retain { get; set; }
        public bool Retainable { get; set; }
        public string ControlWidth { get; set; }
        public int Order { get; set; }
        public bool Event { get; set; }
        public bool Underclass { get; set; }
        public bool Sports { get; set; }

    }
}
