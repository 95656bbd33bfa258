// Stand-in for Microsoft's ReportViewer WinForms control (Microsoft.Reporting.WinForms), which is
// not served here.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Rows for the data set of the report that has this name.
    /// </summary>
    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
