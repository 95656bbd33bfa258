/*
 * Carries subject search criteria: job and school ids, first and last names, and a record id that
 * may be null.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class SubjectSearchRequest
    {
        public int JobId { get; set; }
        public int SchoolId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? RecId { get; set; }
    }
}
