// Stand-in for Microsoft's ReportViewer WinForms control (Microsoft.Reporting.WinForms), which is
// not served here. It keeps what the client hands it and renders nothing.
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// The report viewer control: a plain user control, so that Load fires when it is first shown.
    /// </summary>
    public class ReportViewer : UserControl
    {
        public LocalReport LocalReport { get; } = new LocalReport();

        /// <summary>
        /// Renders nothing.
        /// </summary>
        public void RefreshReport()
        {
        }
    }
}
