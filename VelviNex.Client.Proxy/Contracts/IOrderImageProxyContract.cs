using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Slates an order image.
    /// </summary>
    public interface IOrderImageProxyContract
    {
        SlateOrder SlateImage(int schoolId, Order order);
    }
}
