using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Imports a Timestone order file into a job whose images are already imported, through the
    /// bulk import, which fills in the job's existing orders.
    /// </summary>
    public class JobImportController : ApiController
    {
        private readonly IJobOrderBulkImportService _jobOrderBulkImportService;

        public JobImportController(IJobOrderBulkImportService jobOrderBulkImportService)
        {
            _jobOrderBulkImportService = jobOrderBulkImportService;
        }

        [HttpPost, Route("api/jobimport")]
        public ImportJobReponse Post(ImportJobRequest importJobRequest)
        {
            return _jobOrderBulkImportService.BulkImport(importJobRequest);
        }
    }
}
