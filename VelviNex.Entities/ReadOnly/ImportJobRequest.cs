/*
 * Request shapes for importing orders into a job. ImportOrder holds one row's values, all as
 * strings, and ImportJobRequest groups the job, school and account ids with the list of rows.
 */
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly {

    /// <summary>
    /// Every value here is a string, including the student id and package, so nothing in this class
    /// checks number formats.
    /// </summary>
    public class ImportOrder {
        public string FileName { get; set; }
        public string ShootKey { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string StudentId { get; set; }
        public string Background { get; set; }
        public string Teacher { get; set; }
        public string Grade { get; set; }
        public string Room { get; set; }
        public string Team { get; set; }
        public string Retouch { get; set; }
        public string Package { get; set; }
        public string Personalize { get; set; }
        public string Email { get; set; }
    }

    public class ImportJobRequest {
        public int JobId { get; set; }
        public int SchoolId { get; set; }
        public int AccountId { get; set; }
        /// <summary>
        /// Nothing here creates the list, so it is null until it is set.
        /// </summary>
        public List<ImportOrder> ImportOrders { get; set; }
    }
}
