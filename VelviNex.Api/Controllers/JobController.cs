using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The signed-in account's jobs, their images and the job detail report.
    /// </summary>
    public class JobController : ApiController
    {
        private readonly IJobService _jobService;

        public JobController(IJobService jobService)
        {
            _jobService = jobService;
        }

        [HttpGet, Route("api/job")]
        public IEnumerable<Job> GetForAccount()
        {
            return _jobService.GetForAccount(User.Identity.Name);
        }

        [HttpGet, Route("api/job")]
        public Job Get(int id)
        {
            return _jobService.Get(id, User.Identity.Name);
        }

        /// <summary>
        /// Serves new and existing jobs alike; returns the job after the commit, with its id.
        /// </summary>
        [HttpPost, Route("api/job")]
        public Job Post(Job job)
        {
            _jobService.Save(job, User.Identity.Name);
            return job;
        }

        [HttpDelete, Route("api/job")]
        public void Delete(int id)
        {
            _jobService.Delete(id, User.Identity.Name);
        }

        [HttpPut, Route("api/job/addimages")]
        public void AddImages(AddImagesInfo addImagesInfo)
        {
            _jobService.AddImages(addImagesInfo);
        }

        /// <summary>
        /// Diagnostic endpoint: always answers 400 Bad Request.
        /// </summary>
        [HttpGet, Route("api/job/badrequest")]
        public IHttpActionResult BadRequest(int id)
        {
            return BadRequest();
        }

        [HttpGet, Route("api/job/jobdetailreport")]
        public JobDetailReport GetJobDetailReport(int id)
        {
            return _jobService.GetJobDetailReport(id);
        }
    }
}
