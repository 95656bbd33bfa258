namespace VelviNex.Client.School
{
    /// <summary>
    /// Held by ImportSchoolDatabaseViewModel; schools are created and deleted there through the
    /// school proxy, so this has no members of its own.
    /// </summary>
    public class AddEditSchoolViewModel : BindableBase
    {
    }
}
