/*
 * Holds an injected service repository for IServiceService and exposes no members beyond its
 * constructor.
 */
using VelviNex.Business.Contracts;
using VelviNex.DataAccess.Contracts;

namespace VelviNex.Business.Services
{
	public class ServiceService : IServiceService
	{
		private IServiceRepository _serviceRepository;

		public ServiceService(IServiceRepository serviceRepository)
		{
			_serviceRepository = serviceRepository;
		}
	}
}
