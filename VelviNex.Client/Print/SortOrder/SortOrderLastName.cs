namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By last and first name; the name is on the card already, so there is no sort text.
    /// </summary>
    public class SortOrderLastName : SortOrder
    {
        public SortOrderLastName()
        {
            Name = "Last Name";
        }
    }
}
