namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By grade, then name; the grade is the sort text, so the card has no grade line of its own.
    /// </summary>
    public class SortOrderGrade : SortOrder
    {
        public SortOrderGrade()
        {
            Name = "Grade - Last Name";
            RenderGrade = false;
            Label = "Gr:";
        }

        protected override string GetSortField(Entities.SubjectData subjectData)
        {
            return subjectData.Grade;
        }
    }
}
