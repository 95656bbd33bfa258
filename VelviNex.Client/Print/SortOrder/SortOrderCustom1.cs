namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// By the Custom1 field, then name; Custom1 is the sort text.
    /// </summary>
    public class SortOrderCustom1 : SortOrder
    {
        public SortOrderCustom1()
        {
            Name = "Custom1 - Last Name";
        }

        protected override string GetSortField(Entities.SubjectData subjectData)
        {
            return subjectData.Custom1;
        }
    }
}
