/*
 * Plain data holder for a school with first-shoot and status flags, an optional status change
 * date, an account and an optional senior-only flag.
 */
using System;

namespace VelviNex.Entities
{
    public class School
    {
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
        public bool IsFirstShoot { get; set; }
        public bool Status { get; set; }
        public DateTime? StatusChangedDate { get; set; }
        public int AccountId { get; set; }
        public bool? IsSeniorOnly { get; set; }
    }
}
