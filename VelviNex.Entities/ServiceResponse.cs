/*
 * Generic wrapper returning a value together with a message and a validity flag.
 */
namespace VelviNex.Entities {
    public class ServiceResponse<T> {
        public T Value { get; set; }
        public string Message { get; set; }
        public bool IsValid { get; set; }
    }
}
