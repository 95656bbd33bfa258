/*
 * Holds an injected report field repository for IReportFieldService and exposes no members beyond
 * its constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class ReportFieldService : IReportFieldService
	{
		private IReportFieldRepository _reportFieldRepository;

		public ReportFieldService(IReportFieldRepository reportFieldRepository)
		{
			_reportFieldRepository = reportFieldRepository;
		}
	}
}
