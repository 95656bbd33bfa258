namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By team, then name; the team is the sort text.
    /// </summary>
    public class SortOrderTeam : SortOrder
    {
        public SortOrderTeam()
        {
            Name = "Team - Last Name";
        }

        protected override string GetSortField(Entities.SubjectData subjectData)
        {
            return subjectData.Team;
        }
    }
}
