/*
 * Lists the ImageConn price sheets for the signed-in user: the account service maps the user name
 * to an account, and that account's AccountNumber selects the sheets.
 */
using System.Collections.Generic;
using System.Web.Http;
using ImageConn.Entities;
using VelviNex.Business.Contracts;
using VelviNex.Stubs.ImageConn;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The ImageConn price sheets of the signed-in account's studio.
    /// </summary>
    public class ImageConnIntegrationController : ApiController
    {
        private readonly IAccountService _accountService;
        /// <summary>
        /// Created by the controller itself rather than resolved from the container, so it lives
        /// and dies with each controller instance.
        /// </summary>
        private readonly ImageConnPriceSheets _priceSheets = new ImageConnPriceSheets();

        public ImageConnIntegrationController(IAccountService accountService)
        {
            _accountService = accountService;
        }

        [HttpGet, Route("api/ImageConnIntegration/GetForAccount")]
        public List<PriceSheet> GetForAccount()
        {
            return _priceSheets.GetForAccount(_accountService.GetByUserName(User.Identity.Name).AccountNumber);
        }
    }
}
