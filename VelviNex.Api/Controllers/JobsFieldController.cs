/*
 * Reads and saves a job's fields through the jobs field service; the full field records and the
 * save also pass the signed-in user name, while the GetList summary takes the job id alone.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The fields of a job.
    /// </summary>
    public class JobsFieldController : ApiController
    {
        private readonly IJobsFieldService _jobsFieldService;

        public JobsFieldController(IJobsFieldService jobsFieldService)
        {
            _jobsFieldService = jobsFieldService;
        }

        [HttpGet, Route("api/jobsfield")]
        public IEnumerable<JobsField> Get(int id)
        {
            return _jobsFieldService.GetByJobId(id, User.Identity.Name);
        }

        [HttpGet, Route("api/jobsfield/getlist")]
        public IEnumerable<JobFieldInfo> GetList(int id)
        {
            return _jobsFieldService.GetFieldList(id);
        }

        /// <summary>
        /// Creates (POST) or updates (PUT) and returns the field with its id.
        /// </summary>
        [HttpPost, HttpPut, Route("api/jobsfield")]
        public JobsField Save(JobsField value)
        {
            // Returns the same instance the service received, so any id the save sets on that
            // object reaches the client.
            _jobsFieldService.Save(value, User.Identity.Name);
            return value;
        }
    }
}
