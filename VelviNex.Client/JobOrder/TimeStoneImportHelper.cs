using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.Core.FileReader;
using VelviNex.Entities.ReadOnly;
using VelviNex.Factory.Contracts;

namespace VelviNex.Client.JobOrder
{
    /// <summary>
    /// Reads a comma-delimited Timestone order file and imports its records into a job's school
    /// and orders.
    /// </summary>
    public class TimeStoneImportHelper
    {
        private readonly ITextFileReader _textReader;
        private readonly IImportOrderFactoryService _importOrderFactoryService;
        private readonly IJobProxyContract _jobProxy;
        private readonly IJobImportProxyContract _jobImportProxy;

        public TimeStoneImportHelper(
            ITextFileReader textReader,
            IImportOrderFactoryService importOrderFactoryService,
            IJobProxyContract jobProxy,
            IJobImportProxyContract jobImportProxy)
        {
            _textReader = textReader;
            _importOrderFactoryService = importOrderFactoryService;
            _jobProxy = jobProxy;
            _jobImportProxy = jobImportProxy;
        }

        /// <summary>
        /// The records keep the file's order, which the import pairs with the job's orders by
        /// sequence. A record with fewer than 14 fields throws.
        /// </summary>
        public ImportJobReponse Import(int jobId, string path, bool firstRowIsHeader)
        {
            _textReader.FirstRowIsHeader = firstRowIsHeader;
            _textReader.Read(path, ',');
            var job = _jobProxy.Get(jobId);

            return _jobImportProxy.Import(new ImportJobRequest
            {
                JobId = jobId,
                SchoolId = job.SchoolId,
                AccountId = job.AccountId,
                ImportOrders = _textReader.Rows.Select(_importOrderFactoryService.CreateFromRecord).ToList()
            });
        }
    }
}
