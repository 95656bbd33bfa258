/*
 * Holds an injected report category repository for IReportCategoryService and exposes no members
 * beyond its constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class ReportCategoryService : IReportCategoryService
	{
		private IReportCategoryRepository _reportCategoryRepository;

		public ReportCategoryService(IReportCategoryRepository reportCategoryRepository)
		{
			_reportCategoryRepository = reportCategoryRepository;
		}
	}
}
