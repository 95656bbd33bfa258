/*
 * Lists the fields a sports pre-order job can use; the GET takes no parameters, and neither a user
 * name nor an id is passed to the service.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The fields a sports pre-order can offer.
    /// </summary>
    public class PreOrderSportFieldController : ApiController
    {
        private readonly IPreOderSportService _preOrderSportService;

        public PreOrderSportFieldController(IPreOderSportService preOrderSportService)
        {
            _preOrderSportService = preOrderSportService;
        }

        [HttpGet, Route("api/PreOrderSportField")]
        public IEnumerable<PreOrderJobField> Get()
        {
            return _preOrderSportService.GetFields();
        }
    }
}
