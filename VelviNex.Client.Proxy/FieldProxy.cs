/*
 * Returns the field list from the in-process Fields singleton. No web request is made. The request
 * factory and deserializer are stored, but GetAll does not call them.
 */
using System.Collections.Generic;
using VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    // ReSharper disable once InconsistentNaming
    public class FieldProxy : BaseProxy, IFieldProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public FieldProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public IEnumerable<Field> GetAll()
        {
            // Callers get the singleton's own Repository sequence, not a copy made by this method.
            return Fields.Instance.Repository;
        }
    }
}
