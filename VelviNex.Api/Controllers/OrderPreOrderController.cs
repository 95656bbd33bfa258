using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Saves an order with the services of its pre-order.
    /// </summary>
    public class OrderPreOrderController : ApiController
    {
        private readonly IOrderPreOrderService _orderPreOrderService;
        private readonly IOrderService _orderService;

        public OrderPreOrderController(IOrderPreOrderService orderPreOrderService, IOrderService orderService)
        {
            _orderPreOrderService = orderPreOrderService;
            _orderService = orderService;
        }

        /// <summary>
        /// The service returns the OrderId; the client reads the saved order.
        /// </summary>
        [HttpPost, Route("api/orderpreorder")]
        public Order Post([FromBody] OrderPreOrder orderPreOrder)
        {
            return _orderService.GetPreOrder(_orderPreOrderService.AddPreOrderToOrder(orderPreOrder));
        }
    }
}
