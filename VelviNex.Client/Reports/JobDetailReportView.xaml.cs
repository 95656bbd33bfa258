/*
 * Builds and shows a local report for one job. The constructor loads the native SQL Server types
 * assemblies and hooks the viewer's Load event. On the first Load, the job's report data is
 * fetched through the job proxy, and the data source, report layout, parameters and window title
 * are set before the viewer is refreshed.
 */
using System.Collections.Generic;
using System.Windows;
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using Microsoft.Reporting.WinForms;
using MessageBox = System.Windows.MessageBox;

namespace VelviNex.Client.Reports
{
    using Job = VelviNex.Entities.Job;

    public partial class JobDetailReportView
    {
        /// <summary>
        /// Set once the report has been built, so later Load events leave the report as it is.
        /// </summary>
        private bool _isReportViewerLoaded;
        private readonly IJobProxyContract _jobProxy;
        private readonly int _jobId;

        public JobDetailReportView(IJobProxyContract jobProxy, int jobId)
        {
            // Runs before InitializeComponent, so the native assemblies are loaded from the
            // application folder before the report viewer control is created.
            SqlServerTypes.Utilities.LoadNativeAssemblies(System.AppDomain.CurrentDomain.BaseDirectory);
            InitializeComponent();
            _jobProxy = jobProxy;
            _jobId = jobId;
            _reportViewer.Load += ReportViewer_Load;
        }

        private void ReportViewer_Load(object sender, System.EventArgs e)
        {
            if (!_isReportViewerLoaded)
            {
                var reportData = GetReportData();

                SetReportDataSources(reportData);
                // The layout is chosen before parameters are set, because LocalReport checks
                // parameters against the loaded report definition.
                SetReportPath(reportData.JobType);
                SetReportParameters(reportData);
                SetReportTitle(reportData.Job);

                _reportViewer.RefreshReport();

                _isReportViewerLoaded = true;
            }
        }

        private void SetReportParameters(JobDetailReport reportData)
        {
            // pSchoolName falls back to the job name when School is null or empty; a job with
            // School "" and JobName "Team A" sends "Team A" for both parameters.
            List<ReportParameter> list = new List<ReportParameter>()
            {
                new ReportParameter("pJobName",reportData.Job.JobName),
                new ReportParameter("pSchoolName", string.IsNullOrEmpty(reportData.Job.School) ? reportData.Job.JobName : reportData.Job.School)
            };

            _reportViewer.LocalReport.SetParameters(list);

        }

        private JobDetailReport GetReportData()
        {
            return _jobProxy.GetJobDetailReport(_jobId);
        }

        private void SetReportDataSources(JobDetailReport jobDetailReport)
        {
            _reportViewer.LocalReport.DataSources.Clear();
            // Clearing first leaves exactly one source, and its name must match the dataset name
            // used by both .rdlc layouts.
            _reportViewer.LocalReport.DataSources.Add(new ReportDataSource { Name = "JobDetailDataSet", Value = jobDetailReport.Details });
        }

        private void SetReportPath(string jobType)
        {
            // Only the exact, case-sensitive value "Sport" picks the sports layout; any other
            // value, including null, gets the general one.
            if (jobType == "Sport")
                _reportViewer.LocalReport.ReportPath = @"Reports\SportsJobDetailReport.rdlc";
            else
                _reportViewer.LocalReport.ReportPath = @"Reports\JobDetailReport.rdlc";
        }

        private void SetReportTitle(Job job)
        {
            // Unlike pSchoolName there is no fallback here, so an empty School leaves the title
            // ending in " - ".
            Title = $"Job Details Report:  {job.JobName} - {job.School}";
        }
    }
}
