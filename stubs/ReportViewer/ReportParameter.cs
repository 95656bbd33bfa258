// Stand-in for Microsoft's ReportViewer WinForms control (Microsoft.Reporting.WinForms), which is
// not served here.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A value for the report parameter of this name.
    /// </summary>
    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }
}
