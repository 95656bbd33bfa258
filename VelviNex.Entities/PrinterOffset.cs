/*
 * Plain data holder for a named printer's left and top offsets, stored as integers.
 */
namespace VelviNex.Entities
{
    public class PrinterOffset
    {
        public int PrinterOffsetId { get; set; }
        public string PrinterName { get; set; }
        public int LeftOffset { get; set; }
        public int TopOffset { get; set; }

    }
}
