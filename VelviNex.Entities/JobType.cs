/*
 * Plain data holder for a job type: description, code, the table, update and web form names tied
 * to it, status with change date, and a label, flag and default text for each job info item.
 */
using System;

namespace VelviNex.Entities
{
    public class JobType
    {
        public int JobTypeId { get; set; }
        public string JobTypeDesc { get; set; }
        public string JobTypeDP2Code { get; set; }
        public string JobFieldTableName { get; set; }
        public string JobFieldUpdate { get; set; }
        public string JobWebForm { get; set; }
        public bool Status { get; set; }
        public DateTime StatusChangedDate { get; set; }
        //Job Type and cooresponding Job info labels
        public string ET1Label { get; set; }
        /// <summary>
        /// Each bool shares its name with a Job property and follows its label here: EventText1
        /// after ET1Label, EventDate after EDLabel, and so on.
        /// </summary>
        public bool EventText1 { get; set; }
        public string ET2Label { get; set; }
        public bool EventText2 { get; set; }
        public string EDLabel { get; set; }
        public bool EventDate { get; set; }
        public string LLabel { get; set; }
        public bool League { get; set; }
        public string SLabel { get; set; }
        public bool School { get; set; }
        public string ET1Desc { get; set; } // Default text info for some job types
        public string ET2Desc { get; set; }
        public string EDDesc { get; set; }
        public string SDesc { get; set; }
        public string LDesc { get; set; }
    }
}
