/*
 * Plain data holder for a job. It holds the school, account, program, film and job type ids, event
 * texts and date, image folder details, per-job field settings, and default and option values for
 * blank records, green screen, staff and seniors.
 */
using System.Collections.Generic;

namespace VelviNex.Entities
{
    public class Job
    {
        public int JobId { get; set; }
        public int SchoolId { get; set; }
        public int AccountId { get; set; }
        public int ProgramId { get; set; }
        public int FilmId { get; set; }
        public int JobTypeId { get; set; }
        public string JobName { get; set; }
        public bool IsRetakes { get; set; }
        public string EventText1 { get; set; }
        public string EventText2 { get; set; }
        /// <summary>
        /// The event date is kept as a string, not a DateTime.
        /// </summary>
        public string EventDate { get; set; }
        public string League { get; set; }
        public bool DataEntry { get; set; }
        public int LabJobId { get; set; }
        public string ImageFolder { get; set; }
        public string School { get; set; }
        public bool HasImages { get; set; }
        public string SchoolYear { get; set; }
        /// <summary>
        /// Nothing here creates the list, so it stays null until it is assigned.
        /// </summary>
        public List<JobsField> JobFields { get; set; }
        public string DefaultBlankRecord { get; set; }
        public string DefaultGreenScreen { get; set; }
        public bool ChargeForGreenScreen { get; set; }
        public string StaffOptionType { get; set; }
        public string StaffOptionValue { get; set; }
        public string SeniorOptionValue { get; set; }
    }
}
