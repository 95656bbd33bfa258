/*
 * Runs a bar code import for a job through the job repository and reports the outcome as a message
 * instead of throwing. The response carries the request's job id, with "OK:" on success or "Error:
 * " plus the exception message when the repository throws.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Business.Services
{
    public class BarCodeImportService : IBarCodeFileImportService
    {
        private readonly IJobRepository _jobRepository;

        public BarCodeImportService(IJobRepository jobRepository)
        {
            _jobRepository = jobRepository;
        }

        public BarCodeImportResponse Import(BarCodeImportRequest barCodeImportRequest)
        {
            var response = new BarCodeImportResponse { JobId = barCodeImportRequest.JobId};
            
            try
            {
                _jobRepository.BarCodeImport(barCodeImportRequest);
                response.Message = "OK:";
            }
            catch (System.Exception e)
            {
                response.Message = "Error: " + e.Message;
            }

            
            return response;

        }
    }
}
