/*
 * Returns the account of the signed-in user, looked up by the name on the request's identity; the
 * action takes no parameters, so the answer depends only on who is signed in.
 */
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The signed-in user's account.
    /// </summary>
    public class VelvinexAccountController : ApiController
    {
        private readonly IAccountService _accountService;

        public VelvinexAccountController(IAccountService accountService)
        {
            _accountService = accountService;
        }

        [HttpGet, Route("api/VelvinexAccount")]
        public Account Get()
        {
            return _accountService.GetByUserName(User.Identity.Name);
        }
    }
}
