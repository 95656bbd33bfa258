// Stand-in for Microsoft's ReportViewer WinForms control (Microsoft.Reporting.WinForms), which is
// not served here. It keeps what the client hands it and renders nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// The report definition file and its data sources.
    /// </summary>
    public class LocalReport
    {
        public string ReportPath { get; set; }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        /// <summary>
        /// The parameters are not kept, as nothing is rendered.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
        }
    }
}
