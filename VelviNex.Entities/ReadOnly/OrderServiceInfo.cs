/*
 * Describes one service on an order within a job, with its ids, description text and a value held
 * as text.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class OrderServiceInfo
    {
        public int JobOrderServicesId { get; set; }
        public int JobId { get; set; }
        public int OrderId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceDesc { get; set; }
        public string ServiceValueText { get; set; }
    }
}
