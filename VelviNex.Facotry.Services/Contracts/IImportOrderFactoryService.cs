using VelviNex.Entities.ReadOnly;

namespace VelviNex.Factory.Contracts
{
    /// <summary>
    /// Turns one row of an order import file into an ImportOrder.
    /// </summary>
    public interface IImportOrderFactoryService
    {
        ImportOrder CreateFromRecord(string[] record);
    }
}
