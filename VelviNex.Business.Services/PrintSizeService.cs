/*
 * Holds an injected print size repository for IPrintSizeService and exposes no members beyond its
 * constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class PrintSizeService : IPrintSizeService
	{
		private IPrintSizeRepository _printSizeRepository;

		public PrintSizeService(IPrintSizeRepository printSizeRepository)
		{
			_printSizeRepository = printSizeRepository;
		}
	}
}
