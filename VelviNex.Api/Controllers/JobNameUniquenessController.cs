using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Tells whether a job name is still free in the signed-in account.
    /// </summary>
    public class JobNameUniquenessController : ApiController
    {
        private readonly IJobService _jobService;

        public JobNameUniquenessController(IJobService jobService)
        {
            _jobService = jobService;
        }

        [HttpPost, Route("api/jobNameUniqueness")]
        public bool Post(Job job)
        {
            return _jobService.IsUnique(job.JobName, User.Identity.Name);
        }
    }
}
