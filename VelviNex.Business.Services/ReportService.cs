/*
 * Holds an injected report repository for IReportService and exposes no members beyond its
 * constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class ReportService : IReportService
	{
		private IReportRepository _reportRepository;

		public ReportService(IReportRepository reportRepository)
		{
			_reportRepository = reportRepository;
		}
	}
}
