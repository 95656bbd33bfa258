namespace VelviNex.Business.Enums
{
    /// <summary>
    /// The pre-order job types. The selection dialog sets the Underclass and YouthSports names;
    /// the main window switches on the school-level names, so each dialog name equals one of them.
    /// </summary>
    public enum PreOrderJobTypes
    {
        Invalid = 0,
        Unknown = 1,
        HighSchool = 2,
        College = 3,
        YouthSports = 4,
        HighSchoolSports = 5,
        Event = 6,
        /// <summary>
        /// Underclass with a school database.
        /// </summary>
        Underclass = HighSchool,
        UnderClassWithoutDatabase = College,
        YouthSportsWithDatabase = HighSchoolSports
    }
}
