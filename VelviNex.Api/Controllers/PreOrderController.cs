using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Saves pre-orders, checks their passwords, and reads an order by id for the pre-order route.
    /// </summary>
    public class PreOrderController : ApiController
    {
        private readonly IPreOrderService _preOrderService;
        private readonly IOrderService _orderService;

        public PreOrderController(IPreOrderService preOrderService, IOrderService orderService)
        {
            _preOrderService = preOrderService;
            _orderService = orderService;
        }

        /// <summary>
        /// Answers with an Order, not a PreOrder, as the client's OrderProxy.GetPreOrder expects.
        /// </summary>
        [HttpGet, Route("api/PreOrder")]
        public Order Get(int orderId)
        {
            return _orderService.GetPreOrder(orderId);
        }

        /// <summary>
        /// Returns the saved pre-order, whose key the commit has filled in.
        /// </summary>
        [HttpPost, Route("api/PreOrder")]
        public PreOrder Post(PreOrder value)
        {
            _preOrderService.Save(value, User.Identity.Name);
            return value;
        }

        [HttpPost, Route("api/PreOrder/DuplicatePassword")]
        public bool DuplicatePassword([FromBody] string password)
        {
            return _preOrderService.IsDuplicatePassword(password, User.Identity.Name);
        }
    }
}
