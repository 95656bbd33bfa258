/*
 * Plain data holder linking a service to an order and job, with the service's value stored as
 * text.
 */
namespace VelviNex.Entities
{
    public class OrderService
    {
        public int JobOrderServicesId { get; set; }
        public int JobId { get; set; }
        public int OrderId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceValueText { get; set; }
    }
}
