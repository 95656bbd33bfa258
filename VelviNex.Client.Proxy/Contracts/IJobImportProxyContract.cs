using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Imports the orders of a job.
    /// </summary>
    public interface IJobImportProxyContract
    {
        ImportJobReponse Import(ImportJobRequest importJobRequest);
    }
}
