/*
 * Passes job open requests straight to the job open service: reading a job's open record, checking
 * whether it is open, opening from a posted record, and closing by id.
 */
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Opens and closes jobs; the client closes over GET and expects 204.
    /// </summary>
    public class JobOpenController : ApiController
    {
        private readonly IJobOpenService _jobOpenService;

        public JobOpenController(IJobOpenService jobOpenService)
        {
            _jobOpenService = jobOpenService;
        }

        [HttpGet, Route("api/jobopen")]
        public JobOpen Get(int id)
        {
            return _jobOpenService.Get(id);
        }

        [HttpGet, Route("api/jobopen/isopen")]
        public JobOpen IsOpen(int id)
        {
            return _jobOpenService.IsOpen(id);
        }

        [HttpPost, Route("api/jobopen/open")]
        public JobOpen Open(JobOpen jobOpen)
        {
            return _jobOpenService.Open(jobOpen);
        }

        /// <summary>
        /// Returns void, so Web API answers 204 No Content, the status the client expects.
        /// </summary>
        [HttpGet, Route("api/jobopen/close")]
        public void Close(int id)
        {
            _jobOpenService.Close(id);
        }
    }
}
