/*
 * Request carrying a job id, a start sequence and the full text of a barcode file.
 */
namespace VelviNex.Entities.ReadOnly {

    public class BarCodeImportRequest {
        public int JobId { get; set; }
        public int StartSequence { get; set; }
        public string BarcodeFileAsText { get; set; }
    }
}
