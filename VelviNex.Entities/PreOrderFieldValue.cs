/*
 * Plain data holder for one named field value of a pre-order, with name and value both stored as
 * strings.
 */
namespace VelviNex.Entities
{
    public class PreOrderFieldValue
    {
        public int PreOrderFieldValueId { get; set; }
        public int PreOrderId { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }

    }
}
