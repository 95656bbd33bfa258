using System;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// Marks an order's image as a slate.
    /// </summary>
    public class OrderImageController : ApiController
    {
        private readonly IOrderImage _orderImage;

        public OrderImageController(IOrderImage orderImage)
        {
            _orderImage = orderImage;
        }

        /// <summary>
        /// The id is the school. A failure comes back as an invalid response with its message,
        /// which the client raises.
        /// </summary>
        [HttpPut, Route("api/orderimage/slate")]
        public ServiceResponse<SlateOrder> Slate(int id, [FromBody] Order order)
        {
            try
            {
                return new ServiceResponse<SlateOrder> { IsValid = true, Value = _orderImage.Slate(id, order) };
            }
            catch (Exception exception)
            {
                return new ServiceResponse<SlateOrder> { IsValid = false, Message = exception.Message };
            }
        }
    }
}
