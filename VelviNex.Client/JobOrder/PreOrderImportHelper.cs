using VelviNex.Client.Contracts;
using VelviNex.Core.Common.Contracts;
using VelviNex.Entities;

namespace VelviNex.Client.JobOrder
{
    public class PreOrderImportHelper
    {
        private readonly IOrderProxyContract _orderProxy;
        private readonly ILogger _logger;

        public PreOrderImportHelper(
            IOrderProxyContract orderProxy,
            ILogger logger)
        {
            _orderProxy = orderProxy;
            _logger = logger;
        }

        /// <summary>
        /// forceRefresh is handed on to the order service and also written to the log.
        /// </summary>
        public void Import(int jobId, int schoolId, bool forceRefresh = false)
        {
            //we are doing this bacause we dont want to give entire job to the client.
            var currentJob = new VelviNex.Entities.Job { JobId = jobId, SchoolId = schoolId };

            //this will import the pre orders from extrasubject into subject.
            _orderProxy.UpdateWithPreOrder(currentJob, forceRefresh);
            _logger.Info(string.Format("Imported Pre Orders for jobid {0} schoolid {1} with for " +
               "refresh set to {2}", jobId, schoolId, forceRefresh));
        }
    }
}
