using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Marks an order's image as a slate.
    /// </summary>
    public interface IOrderImage
    {
        SlateOrder Slate(int schoolId, Order slateOrder);
    }
}
