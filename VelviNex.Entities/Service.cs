/*
 * Plain data holder for a service: description, a ServiceValue flag with its value description, a
 * pull field name, and status with its change date.
 */
namespace VelviNex.Entities
{
    using System;

    public class Service
    {
        public int ServiceId { get; set; }
        public string ServiceDesc { get; set; }
        public bool ServiceValue { get; set; }
        public string ValueDesc { get; set; }
        public string PullField { get; set; }
        public bool Status { get; set; }
        public DateTime StatusChangedDate { get; set; }
    }
}
