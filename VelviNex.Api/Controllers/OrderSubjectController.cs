/*
 * Reads an order together with its subject and pre-order data in one call; the order, school and
 * subject data ids all come from the query string and pass to the service unchanged.
 */
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// An order with its subject and services.
    /// </summary>
    public class OrderSubjectController : ApiController
    {
        private readonly IOrderSubjectDataService _orderSubjectDataService;

        public OrderSubjectController(IOrderSubjectDataService orderSubjectDataService)
        {
            _orderSubjectDataService = orderSubjectDataService;
        }

        [HttpGet, Route("api/OrderSubject")]
        public OrderSubjectDataWithPreOrder Get(int orderId, int schoolId, int subjectDataId)
        {
            return _orderSubjectDataService.GetOrderSubjectWithPreOrder(orderId, schoolId, subjectDataId);
        }
    }
}
