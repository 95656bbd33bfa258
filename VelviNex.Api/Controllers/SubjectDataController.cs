/*
 * Reads, saves and deletes a school's subjects through the subject data service. Reading one
 * subject needs both its id and the school id, while deleting takes the subject id alone with the
 * signed-in user name.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Subjects (students) of a school.
    /// </summary>
    public class SubjectDataController : ApiController
    {
        private readonly ISubjectDataService _subjectDataService;

        public SubjectDataController(ISubjectDataService subjectDataService)
        {
            _subjectDataService = subjectDataService;
        }

        [HttpGet, Route("api/subjectdata")]
        public SubjectData Get(int subjectDataId, int schoolId)
        {
            return _subjectDataService.GetById(subjectDataId, schoolId);
        }

        [HttpGet, Route("api/subjectdata/getbyschoolid")]
        public IEnumerable<SubjectData> GetBySchoolId(int id)
        {
            return _subjectDataService.GetForSchool(id);
        }

        /// <summary>
        /// Creates (POST) or updates (PUT) and returns the subject with its id.
        /// </summary>
        [HttpPost, HttpPut, Route("api/subjectdata")]
        public SubjectData Save(SubjectData subjectData)
        {
            // Returns the object the service gives back, not the posted one, so values set by the
            // save reach the client only if the service returns them there.
            return _subjectDataService.Save(subjectData, User.Identity.Name);
        }

        [HttpDelete, Route("api/subjectdata")]
        public void Delete(int id)
        {
            _subjectDataService.Delete(id, User.Identity.Name);
        }
    }
}
