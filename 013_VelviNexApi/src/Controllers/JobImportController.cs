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
        private readonly IAccountService _accountService;

        public JobImportController(IJobOrderBulkImportService jobOrderBulkImportService, IAccountService accountService)
        {
            _jobOrderBulkImportService = jobOrderBulkImportService;
            _accountService = accountService;
        }

        /// <summary>
        /// The orders get the signed-in user's account, whatever AccountId the request carries.
        /// </summary>
        [HttpPost, Route("api/jobimport")]
        public ImportJobReponse Post(ImportJobRequest importJobRequest)
        {
            importJobRequest.AccountId = _accountService.GetByUserName(User.Identity.Name).AccountId;
            return _jobOrderBulkImportService.BulkImport(importJobRequest);
        }
    }
}
