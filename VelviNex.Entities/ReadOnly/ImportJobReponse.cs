/*
 * Result of a job import: a message, whether it is an error, and total, error and success counts.
 */
namespace VelviNex.Entities.ReadOnly {
    public class ImportJobReponse {
        public string Message { get; set; }
        public bool IsErrorMessage { get; set; }
        public int TotalCount { get; set; }
        public int ErrorCount { get; set; }
        public int SuccessCount { get; set; }
    }
}
