/*
 * Holds one subject search result: an id, names, a text value, and an order id that is null when
 * there is none.
 */
using VelviNex.Entities;



namespace VelviNex.Entities.ReadOnly
{
    public class SubjectSearchInfo
    {
        public int SubjectInfoId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? OrderId { get; set; }

        public string SeqValue { get; set; }
    }
}
