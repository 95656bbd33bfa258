/*
 * Report shapes for a job. JobDetailReport pairs a Job and its job type name with a sequence of
 * JobDetail rows, and each row holds a subject's names, sequence, grade, teacher, custom values,
 * team and coach.
 */
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly
{
    public class JobDetailReport
    {
        public Job Job { get; set; }
        public string JobType { get; set; }
        /// <summary>
        /// Typed as IEnumerable, so a lazily evaluated query assigned here runs again each time it
        /// is enumerated.
        /// </summary>
        public IEnumerable<JobDetail> Details { get; set; }
    }

    public class JobDetail
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Sequence { get; set; }
        public string Grade { get; set; }
        public string Teacher { get; set; }
        public int Q1 { get; set; }
        public string P1 { get; set; }
        public int Q2 { get; set; }
        public string P2 { get; set; }
        public int Q3 { get; set; }
        public string P3 { get; set; }
        public int Q4 { get; set; }
        public string P4 { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Team { get; set; }
        public string Coach { get; set; }
    }
}
