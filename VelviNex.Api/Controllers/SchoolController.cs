using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The signed-in account's schools.
    /// </summary>
    public class SchoolController : ApiController
    {
        private readonly ISchoolService _schoolService;

        public SchoolController(ISchoolService schoolService)
        {
            _schoolService = schoolService;
        }

        /// <summary>
        /// One action for the list, with and without the filter flag, so a bare GET is not
        /// ambiguous.
        /// </summary>
        [HttpGet, Route("api/school")]
        public IEnumerable<School> GetForAccount(bool isPreOrderFilterEnabled = false)
        {
            return _schoolService.GetForAccount(User.Identity.Name, isPreOrderFilterEnabled);
        }

        [HttpGet, Route("api/school")]
        public School Get(int id)
        {
            return _schoolService.GetById(id);
        }

        /// <summary>
        /// Returns the school after the commit, with its new id.
        /// </summary>
        [HttpPost, Route("api/school")]
        public School Post(School school)
        {
            _schoolService.Save(school, User.Identity.Name);
            return school;
        }

        [HttpPut, Route("api/school/{id}")]
        public School Put(int id, School school)
        {
            _schoolService.Save(school, User.Identity.Name);
            return school;
        }

        [HttpDelete, Route("api/school")]
        public void Delete(int id)
        {
            _schoolService.Delete(id, User.Identity.Name);
        }
    }
}
