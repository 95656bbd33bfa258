using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    // ReSharper disable once InconsistentNaming
    public class BarCodeImportProxy : BaseProxy, IBarCodeImportProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        public BarCodeImportProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
        }

        /// <summary>
        /// Posts the import and ignores the status code, so a failed import is not reported to the
        /// caller.
        /// </summary>
        public void Import(BarCodeImportRequest barCodeImportRequest)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/barcodeimport", Method.POST, barCodeImportRequest);
            // ReSharper disable once UnusedVariable
            var statusCode = Client.Execute(request).StatusCode;
        }
    }
}
