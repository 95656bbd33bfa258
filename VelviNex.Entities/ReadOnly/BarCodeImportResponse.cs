/*
 * Response carrying the job id and a message for a barcode import.
 */
namespace VelviNex.Entities.ReadOnly {
    public class BarCodeImportResponse {
        public int JobId { get; set; }
        public string Message { get; set; }
    }
}
