namespace VelviNex.Entities
{
    /// <summary>
    /// A studio's account; every job, school, program and folder belongs to one.
    /// </summary>
    public class Account
    {
        public int AccountId { get; set; }
        public string UserName { get; set; }
        public string AccountNumber { get; set; }
    }
}
