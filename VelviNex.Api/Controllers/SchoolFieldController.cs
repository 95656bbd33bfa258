/*
 * Reads a school's fields and saves them one at a time or as a list through the school field
 * service; no user name is passed, and both saves return what the service returns rather than the
 * posted object.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The fields of a school.
    /// </summary>
    public class SchoolFieldController : ApiController
    {
        private readonly ISchoolFieldService _schoolFieldService;

        public SchoolFieldController(ISchoolFieldService schoolFieldService)
        {
            _schoolFieldService = schoolFieldService;
        }

        [HttpGet, Route("api/SchoolField")]
        public List<SchoolField> Get(int id)
        {
            return _schoolFieldService.GetBySchoolId(id);
        }

        [HttpPost, Route("api/SchoolField/postList")]
        public List<SchoolField> PostList(List<SchoolField> values)
        {
            // The batch answer is the service's list, not the posted one.
            return _schoolFieldService.Save(values);
        }

        /// <summary>
        /// Creates (POST) or updates (PUT) one field.
        /// </summary>
        [HttpPost, HttpPut, Route("api/SchoolField")]
        public SchoolField Save(SchoolField value)
        {
            return _schoolFieldService.Save(value);
        }
    }
}
