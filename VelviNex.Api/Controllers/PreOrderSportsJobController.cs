using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Saves a sports pre-order job for the signed-in account.
    /// </summary>
    public class PreOrderSportsJobController : ApiController
    {
        private readonly IPreOderSportService _preOrderSportService;

        public PreOrderSportsJobController(IPreOderSportService preOrderSportService)
        {
            _preOrderSportService = preOrderSportService;
        }

        /// <summary>
        /// Answers 204, the only status the client takes as success.
        /// </summary>
        [HttpPost, Route("api/preordersportsjob/post")]
        public void Post(PreOrderSportsJobInfo preOrderSportsJobInfo)
        {
            _preOrderSportService.SavePreOrder(preOrderSportsJobInfo, User.Identity.Name);
        }
    }
}
