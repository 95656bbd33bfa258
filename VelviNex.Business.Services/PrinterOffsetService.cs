/*
 * Holds an injected printer offset repository for IPrinterOffsetService and exposes no members
 * beyond its constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class PrinterOffsetService : IPrinterOffsetService
	{
		private IPrinterOffsetRepository _printerOffsetRepository;

		public PrinterOffsetService(IPrinterOffsetRepository printerOffsetRepository)
		{
			_printerOffsetRepository = printerOffsetRepository;
		}
	}
}
