/*
 * Manages the services attached to orders: listing those of one order, adding a batch, saving one,
 * and deleting one by its keys, a posted batch, or all of an order's. Every action hands its input
 * to the order service service unchanged and passes no user name.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The services (green screen, retouching...) on orders.
    /// </summary>
    public class OrderServiceController : ApiController
    {
        private readonly IOrderServiceService _orderServiceService;

        public OrderServiceController(IOrderServiceService orderServiceService)
        {
            _orderServiceService = orderServiceService;
        }

        [HttpGet, Route("api/orderService")]
        public List<OrderService> Get(int orderid)
        {
            return _orderServiceService.GetByOrderId(orderid);
        }

        [HttpPost, Route("api/orderService")]
        public void Post([FromBody] List<OrderService> orderServices)
        {
            _orderServiceService.AddRange(orderServices);
        }

        [HttpPut, Route("api/orderService")]
        public void Put([FromBody] OrderService orderService)
        {
            _orderServiceService.Save(orderService);
        }

        [HttpDelete, Route("api/orderService")]
        public void Delete(int serviceId, int jobId, int orderId)
        {
            // One service is identified by service id, job id and order id together, all read from
            // the query string.
            _orderServiceService.Delete(serviceId, jobId, orderId);
        }

        [HttpDelete, Route("api/orderService/deleteRange")]
        public void DeleteRange([FromBody] List<OrderService> orderServices)
        {
            _orderServiceService.Delete(orderServices);
        }

        [HttpDelete, Route("api/orderService/deleteForOrder")]
        public void DeleteForOrder(int orderId)
        {
            // Calls the Delete overload that takes only the order id, unlike the three-key delete
            // above.
            _orderServiceService.Delete(orderId);
        }
    }
}
