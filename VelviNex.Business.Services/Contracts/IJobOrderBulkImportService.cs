using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Imports orders into a job in bulk.
    /// </summary>
    public interface IJobOrderBulkImportService
    {
        ImportJobReponse BulkImport(ImportJobRequest importJobRequest);
    }
}
