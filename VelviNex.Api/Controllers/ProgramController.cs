/*
 * Lists, reads, creates, updates and deletes programs through the program service; listing, saving
 * and deleting pass the signed-in user name, reading one by id does not.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The signed-in account's programs.
    /// </summary>
    public class ProgramController : ApiController
    {
        private readonly IProgramService _programService;

        public ProgramController(IProgramService programService)
        {
            _programService = programService;
        }

        [HttpGet, Route("api/program")]
        public IEnumerable<Entities.Program> GetForAccount()
        {
            return _programService.GetForAccount(User.Identity.Name);
        }

        /// <summary>
        /// Shares its route with GetForAccount; Web API picks this action when the query string
        /// carries an id.
        /// </summary>
        [HttpGet, Route("api/program")]
        public Entities.Program Get(int id)
        {
            return _programService.Get(id);
        }

        [HttpPost, Route("api/program")]
        public void Post(Entities.Program program)
        {
            _programService.Save(program, User.Identity.Name);
        }

        [HttpPut, Route("api/program/{id}")]
        public void Put(int id, Entities.Program program)
        {
            // The route id is not passed on; the program in the body alone decides what is saved,
            // through the same Save that POST uses.
            _programService.Save(program, User.Identity.Name);
        }

        [HttpDelete, Route("api/program/{id}")]
        public void Delete(int id)
        {
            _programService.Delete(id, User.Identity.Name);
        }
    }
}
