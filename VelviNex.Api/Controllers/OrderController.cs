using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Orders of the signed-in account and the info slots of a job's images.
    /// </summary>
    public class OrderController : ApiController
    {
        private readonly IOrderService _orderService;

        public OrderController(IOrderService orderService)
        {
            _orderService = orderService;
        }

        [HttpGet, Route("api/order")]
        public IEnumerable<Order> Get(int jobid)
        {
            return _orderService.GetByJob(jobid, User.Identity.Name);
        }

        /// <summary>
        /// POST for a new order, PUT for an existing one; the saved order comes back with its key.
        /// </summary>
        [HttpPost, HttpPut, Route("api/order")]
        public Order Save([FromBody] Order order)
        {
            _orderService.Save(order, User.Identity.Name);
            return order;
        }

        [HttpDelete, Route("api/order")]
        public void Delete([FromBody] Order order)
        {
            _orderService.DeleteByOrderIdAndUsername(order, User.Identity.Name);
        }

        [HttpDelete, Route("api/order/deleteinfo")]
        public void DeleteInfo(int jobId, int sequence)
        {
            _orderService.DeleteInfo(jobId, sequence);
        }

        [HttpGet, Route("api/order/insertinfo_v4")]
        public Order InsertInfo(int jobId, int sequence)
        {
            return _orderService.InsertOrderInfo_v4(jobId, sequence, User.Identity.Name);
        }

        [HttpGet, Route("api/order/updatewithpreorder")]
        public void UpdateWithPreOrder(int jobId, int schoolId, bool refresh)
        {
            _orderService.UpdateWithPreOrder(jobId, schoolId, refresh);
        }

        [HttpPut, Route("api/order/saveRange")]
        public List<Order> SaveRange([FromBody] List<Order> orders)
        {
            return _orderService.Save(orders, User.Identity.Name);
        }

        /// <summary>
        /// The id is the school whose database must hold the order's subject.
        /// </summary>
        [HttpPut, Route("api/order/savewithvalidation")]
        public ServiceResponse<Order> SaveWithValidation(int id, [FromBody] Order order)
        {
            return _orderService.SaveWithValidation(order, User.Identity.Name, id);
        }

        /// <summary>
        /// GetPreOrder reads the order by its key.
        /// </summary>
        [HttpGet, Route("api/order/lookup")]
        public Order Lookup(int id)
        {
            return _orderService.GetPreOrder(id);
        }

        [HttpGet, Route("api/order/maxsequence")]
        public int MaxSequence(int id)
        {
            return _orderService.GetMaxSequence(id);
        }
    }
}
