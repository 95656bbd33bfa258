using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Sends a barcode file import for a job.
    /// </summary>
    public interface IBarCodeImportProxyContract
    {
        void Import(BarCodeImportRequest barCodeImportRequest);
    }
}
