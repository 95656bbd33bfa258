using System.Collections.Generic;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Validates and imports barcodes for a job.
    /// </summary>
    public interface IJobBarCodeService
    {
        string Validate(int jobId, IEnumerable<int> barCodes);
        void Import(int jobId, IEnumerable<int> barCodes);
    }
}
