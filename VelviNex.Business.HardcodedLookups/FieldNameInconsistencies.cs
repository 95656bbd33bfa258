/*
 * Maps a subject data column name to a field name: "Birthdate" becomes "DateOfBirth", seven listed
 * columns give null, and every other name is returned unchanged. A null input also comes back as
 * null, because no case matches null and it falls to the default.
 */
namespace VelviNex.Business.HardcodedLookups
{
    public static class FieldNameInconsistencies
    {
        public static string GetFieldName(string subjectDataColumnName)
        {
            switch (subjectDataColumnName)
            {
                case "Birthdate":    // No idea why, but when we search for birthdates, we want to return this as "DateOfBirth"
                    return "DateOfBirth";
                // From here to the default, each listed column returns null, meaning it has no
                // field name.
                case "GroupShot":
                    return null;
                case "GSBR":
                    return null;
                case "Highlights":
                    return null;
                case "LastField":
                    return null;
                case "RecId":
                    return null;
                case "Title":
                    return null;
                case "Weight":
                    return null;
                default:
                    return subjectDataColumnName;
            }
        }
    }
}
