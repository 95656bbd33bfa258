/*
 * Plain data holder giving a report category's id and name.
 */
namespace VelviNex.Entities
{
    public class ReportCategory
    {
        public int ReportCategoryId { get; set; }
        public string ReportCategoryName { get; set; }

    }
}
