/*
 * Runs subject searches over a job or a school: both GET actions bind the same
 * SubjectSearchRequest type and differ only in which service search they call.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Searches a job's or a school's subjects; the query string fills the request.
    /// </summary>
    public class SubjectSearchController : ApiController
    {
        private readonly ISubjectDataService _subjectDataService;

        public SubjectSearchController(ISubjectDataService subjectDataService)
        {
            _subjectDataService = subjectDataService;
        }

        /// <summary>
        /// FromUri is needed because Web API otherwise reads a complex parameter from the body,
        /// which these GETs do not carry.
        /// </summary>
        [HttpGet, Route("api/subjectsearch/job")]
        public IEnumerable<SubjectSearchInfo> SearchJob([FromUri] SubjectSearchRequest searchRequest)
        {
            return _subjectDataService.SearchJob(searchRequest);
        }

        [HttpGet, Route("api/subjectsearch/school")]
        public IEnumerable<SubjectSearchInfo> SearchSchool([FromUri] SubjectSearchRequest searchRequest)
        {
            return _subjectDataService.SearchSchool(searchRequest);
        }
    }
}
