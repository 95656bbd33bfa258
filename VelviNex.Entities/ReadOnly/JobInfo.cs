/*
 * Flat view of a job with the same properties as Job up to SchoolYear, plus a program number and
 * an account number. It leaves out the job field list and the default and option values.
 */
namespace VelviNex.Entities.ReadOnly
{
    public class JobInfo
    {
        public int JobId { get; set; }
        public int SchoolId { get; set; }
        public int AccountId { get; set; }
        public int ProgramId { get; set; }
        public string ProgramNumber { get; set; }
        public int FilmId { get; set; }
        public int JobTypeId { get; set; }
        public string JobName { get; set; }
        public bool IsRetakes { get; set; }
        public string EventText1 { get; set; }
        public string EventText2 { get; set; }
        public string EventDate { get; set; }
        public string League { get; set; }
        public bool DataEntry { get; set; }
        public int LabJobId { get; set; }
        public string ImageFolder { get; set; }
        public string School { get; set; }
        public bool HasImages { get; set; }
        public string SchoolYear { get; set; }
        /// <summary>
        /// Account number as text, kept beside the integer AccountId.
        /// </summary>
        public string AccountNumber { get; set; }
    }
}
