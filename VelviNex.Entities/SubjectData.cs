/*
 * Holds one subject record from an imported school database. It has an int key, the source RecId,
 * the owning SchoolId and Pose, and all other fields are free text as imported, including dates,
 * ages and measurements.
 */
namespace VelviNex.Entities
{
    /// <summary>
    /// A subject (student or player) of a school's database. Orders point at it through their
    /// RecId.
    /// </summary>
    public class SubjectData
    {
        /// <summary>
        /// Key of the row; ISubjectDataImportRepository fills it in on the given object at Commit,
        /// so it only holds a meaningful value after saving.
        /// </summary>
        public int SubjectInfoId { get; set; }
        /// <summary>
        /// The subject's id in an imported database; orders link to SubjectInfoId instead.
        /// </summary>
        public int RecId { get; set; }
        /// <summary>
        /// Id of the school whose database the subject belongs to.
        /// </summary>
        public int SchoolId { get; set; }
        /// <summary>
        /// One of the few numeric fields; everything from FirstName down is a string.
        /// </summary>
        public int Pose { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Parent1 { get; set; }
        public string Parent2 { get; set; }
        public string Email { get; set; }
        public string StudentId { get; set; }
        public string Grade { get; set; }
        /// <summary>
        /// Kept as the imported text and never parsed as a date, so it can hold any format or be
        /// empty. Age, Height and Weight are stored as text in the same way.
        /// </summary>
        public string Birthdate { get; set; }
        public string Teacher { get; set; }
        public string Homeroom { get; set; }
        public string Team { get; set; }
        public string Coach { get; set; }
        public string Uniform { get; set; }
        public string Age { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string Bats { get; set; }
        public string Throws { get; set; }
        public string PosPlayed { get; set; }
        public string Town { get; set; }
        public string League { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public string Title { get; set; }
        public string GroupShot { get; set; }
        public string GSBR { get; set; }
        public string Highlights { get; set; }
        public string LastField { get; set; }
        public string GalleryCode { get; set; }
        public string PersonalPin { get; set; }
        public string StudioRef { get; set; }
    }
}
