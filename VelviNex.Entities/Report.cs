/*
 * Plain data holder for a report layout: name, decimal position and size, data, header and title
 * font sizes, category, editable flag, type, header line count and account.
 */
namespace VelviNex.Entities
{
    public class Report
    {
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public decimal Left { get; set; }
        public decimal Top { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }
        public int DataFontSize { get; set; }
        public int HeaderFontSize { get; set; }
        public int TitleFontSize { get; set; }
        public int ReportCategoryId { get; set; }
        public bool Editable { get; set; }
        public string Type { get; set; }
        public int HeaderLines { get; set; }
        public int AccountId { get; set; }
    }
}
