using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Reads an order with its subject and services.
    /// </summary>
    public interface IOrderSubjectDataService
    {
        OrderSubjectDataWithPreOrder GetOrderSubjectWithPreOrder(int orderId, int schoolId, int subjectDataId);
    }
}
