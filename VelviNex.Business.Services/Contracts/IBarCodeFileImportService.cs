using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Imports a barcode file into a job's orders.
    /// </summary>
    public interface IBarCodeFileImportService
    {
        BarCodeImportResponse Import(BarCodeImportRequest barCodeImportRequest);
    }
}
