using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The current order of a job, read and saved by the order entry screen.
    /// </summary>
    public class JobOrderController : ApiController
    {
        private readonly IJobOrderService _jobOrderService;

        public JobOrderController(IJobOrderService jobOrderService)
        {
            _jobOrderService = jobOrderService;
        }

        /// <summary>
        /// The client leaves orderSeq out of the query when it has none.
        /// </summary>
        [HttpGet, Route("api/joborder")]
        public JobOrderInfo Get(int id, int filter, int filterSet, int? orderSeq = null)
        {
            return _jobOrderService.GetOrder(id, orderSeq, filter, filterSet);
        }

        [HttpPost, Route("api/joborder")]
        public void Post([FromBody] JobOrderInfo jobOrderInfo)
        {
            _jobOrderService.SaveOrder(jobOrderInfo);
        }

        [HttpPut, Route("api/joborder/copylast")]
        public void CopyLast(int jobId, int orderId, int seq)
        {
            _jobOrderService.CopyLast(jobId, orderId, seq);
        }
    }
}
