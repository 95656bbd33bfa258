/*
 * Mutable settings record for a price sheet, carrying its own ID and a StudioID, with no logic.
 */
namespace ImageConn.Entities
{
    public class PriceSheet
    {
        public int PriceSheetID { get; set; }
        public int StudioID { get; set; }
        public string PriceSheetName { get; set; }
        public string PriceSheetDesc { get; set; }
        public string PriceSheetNote { get; set; }
        /// <summary>
        /// A plain bool defaulting to false, while the other Auto flags are nullable and can stay
        /// unset.
        /// </summary>
        public bool AutoRetouchImages { get; set; }
        public bool? AutoPackaging { get; set; }
        public bool? AutoSpray { get; set; }
        public bool? AutoMounting { get; set; }
        public int? ProgramNumber { get; set; }
    }
}
