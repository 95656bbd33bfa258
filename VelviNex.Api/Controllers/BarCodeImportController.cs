using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Imports a barcode scan file into a job.
    /// </summary>
    public class BarCodeImportController : ApiController
    {
        private readonly IBarCodeFileImportService _barCodeImportService;

        public BarCodeImportController(IBarCodeFileImportService barCodeImportService)
        {
            _barCodeImportService = barCodeImportService;
        }

        /// <summary>
        /// A failed import still answers 200; its Message starts with "Error: ".
        /// </summary>
        [HttpPost, Route("api/barcodeimport")]
        public BarCodeImportResponse Post(BarCodeImportRequest barCodeImportRequest)
        {
            return _barCodeImportService.Import(barCodeImportRequest);
        }
    }
}
