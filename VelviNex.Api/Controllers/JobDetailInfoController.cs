using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// A job's details; a failure answers 500 with the error body whose ExceptionMessage the client shows.
    /// </summary>
    public class JobDetailInfoController : ApiController
    {
        private readonly IJobDetailService _jobDetailService;

        public JobDetailInfoController(IJobDetailService jobDetailService)
        {
            _jobDetailService = jobDetailService;
        }

        [HttpGet, Route("api/jobdetailinfo")]
        public JobDetailsInfo Get(int jobId)
        {
            return _jobDetailService.GetJobDetails(jobId);
        }
    }
}
