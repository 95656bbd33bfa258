using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Imports orders into a job row by row.
    /// </summary>
    public interface IJobImportService
    {
        ImportJobReponse ImportJob(ImportJobRequest importJobRequest);
    }
}
