using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Imports a batch of a school database; answers 204, which the client needs to send the next batch.
    /// </summary>
    public class SchoolDatabaseImportController : ApiController
    {
        private readonly ISchoolDatabaseService _schoolDatabaseService;

        public SchoolDatabaseImportController(ISchoolDatabaseService schoolDatabaseService)
        {
            _schoolDatabaseService = schoolDatabaseService;
        }

        [HttpPost, Route("api/schooldatabaseimport")]
        public void Post(IEnumerable<SubjectData> subjects)
        {
            _schoolDatabaseService.ImportDatabase(subjects);
        }
    }
}
