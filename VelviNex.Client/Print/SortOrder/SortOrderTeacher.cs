namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By teacher, then name; the teacher is the sort text, so the card has no teacher line of its own.
    /// </summary>
    public class SortOrderTeacher : SortOrder
    {
        public SortOrderTeacher()
        {
            Name = "Teacher - Last Name";
            RenderTeacher = false;
        }

        protected override string GetSortField(Entities.SubjectData subjectData)
        {
            return subjectData.Teacher;
        }
    }
}
