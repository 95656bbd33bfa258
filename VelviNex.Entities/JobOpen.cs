/*
 * Plain data holder for one open record of a job, with open date, nullable close date and computer
 * name.
 */
using System;

namespace VelviNex.Entities
{
    public class JobOpen
    {
        public int JobOpenId { get; set; }
        public int JobId { get; set; }
        public bool IsOpen { get; set; }
        public DateTime OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public string Computer { get; set; }
    }
}
