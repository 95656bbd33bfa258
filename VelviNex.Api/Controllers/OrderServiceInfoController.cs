/*
 * Returns the services of one order in their descriptive read-only form, taken from the order
 * service service by the id in the query string.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// An order's services with their descriptions.
    /// </summary>
    public class OrderServiceInfoController : ApiController
    {
        private readonly IOrderServiceService _orderServiceService;

        public OrderServiceInfoController(IOrderServiceService orderServiceService)
        {
            _orderServiceService = orderServiceService;
        }

        [HttpGet, Route("api/orderserviceinfo")]
        public IEnumerable<OrderServiceInfo> Get(int id)
        {
            // The same service OrderServiceController edits through, used here only for this read
            // query.
            return _orderServiceService.GetOrderServices(id);
        }
    }
}
