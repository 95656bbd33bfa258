/*
 * Plain data holder for one field placed on a report: source name, header, order, table, width,
 * sort value, alignment flags, card position, and header and multi-row flags.
 */
namespace VelviNex.Entities
{
    public class ReportField
    {
        public int FieldId { get; set; }
        public int ReportId { get; set; }
        public string FieldName { get; set; }
        public string FieldHeader { get; set; }
        public int FieldOrder { get; set; }
        public string FieldTable { get; set; }
        public decimal Width { get; set; }
        public int Sort { get; set; }
        public bool Centered { get; set; }
        public decimal CardX { get; set; }
        public decimal CardY { get; set; }
        public bool HeaderField { get; set; }
        public bool RightAligned { get; set; }
        public bool MultiRowField { get; set; }
    }
}
