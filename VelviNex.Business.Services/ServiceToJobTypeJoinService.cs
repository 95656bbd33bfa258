/*
 * Holds an injected service-to-job-type join repository for IServiceToJobTypeJoinService; with no
 * access modifier the class is internal to its assembly.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	class ServiceToJobTypeJoinService : IServiceToJobTypeJoinService
	{
		private IServiceToJobTypeJoinRepository _serviceToJobTypeJoinRepository;

		public ServiceToJobTypeJoinService(IServiceToJobTypeJoinRepository serviceToJobTypeJoinRepository)
		{
			_serviceToJobTypeJoinRepository = serviceToJobTypeJoinRepository;
		}
	}
}
