/*
 * Plain data holder for a print size: name, decimal unit count, minimum count, code and event
 * type.
 */
namespace VelviNex.Entities
{
    public class PrintSize
    {
        public int PrintSizeId { get; set; }
        public string PrintSizeName { get; set; }
        public decimal UnitCount { get; set; }
        public int MinCount { get; set; }
        public string GPCode { get; set; }
        public int EventTypeId { get; set; }
    }
}
