/*
 * Plain data holder for a program: a number kept as text, description, event type, comments and
 * owning account.
 */
namespace VelviNex.Entities
{
    public class Program
    {
        public int ProgramId { get; set; }
        public string ProgramNumber { get; set; }
        public string ProgramDesc { get; set; }
        public int EventTypeId { get; set; }
        public string Comments { get; set; }
        public int AccountId { get; set; }

    }
}
