namespace VelviNex.Client.School
{
    /// <summary>
    /// How the student lookup was closed.
    /// </summary>
    public enum StudentLookupResult
    {
        Cancel,
        GoToRecord,
        InsertChosenRecord
    }
}
