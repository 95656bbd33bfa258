/*
 * Serves job types from the JobTypes singleton's Repository held in process, without any web
 * request. GetAll returns that sequence as it is. GetById filters it by JobTypeId.
 */
using System.Collections.Generic;
using System.Linq;
using VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class JobTypeProxy : BaseProxy, IJobTypeProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public JobTypeProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public IEnumerable<JobType> GetAll()
        {
            return JobTypes.Instance.Repository;
        }

        public JobType GetById(int id)
        {
            // First throws InvalidOperationException when no job type has the id, rather than
            // returning null. If several share the id, the first in repository order is returned.
            return JobTypes.Instance.Repository.Where(jt => jt.JobTypeId == id).First();
        }
    }
}
