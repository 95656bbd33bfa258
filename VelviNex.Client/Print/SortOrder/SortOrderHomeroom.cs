namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By homeroom, then name; the homeroom is the sort text, so the card has no homeroom line of its
    /// own.
    /// </summary>
    public class SortOrderHomeroom : SortOrder
    {
        public SortOrderHomeroom()
        {
            Name = "Homeroom - Last Name";
            RenderHomeroom = false;
            Label = "Hr:";
        }

        protected override string GetSortField(Entities.SubjectData subjectData)
        {
            return subjectData.Homeroom;
        }
    }
}
