using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads an order with its subject data and pre-order details.
    /// </summary>
    public interface IOrderSubjectDataContract
    {
        OrderSubjectDataWithPreOrder GetOrderSubjectDataWithPreOrder(int orderId, int schoolId, int subjectDataId);
    }
}
