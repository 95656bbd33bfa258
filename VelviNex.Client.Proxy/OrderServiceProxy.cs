/*
 * Reads and writes the services attached to orders. Several methods first turn a service
 * description into a ServiceId through the injected IServiceProxyContract before calling the
 * order-service endpoints. The description-based lookup fetches all of an order's services and
 * filters them on the client. Save and delete requests ignore the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class OrderServiceProxy : BaseProxy, IOrderServiceProxyContract
    {
        private readonly IRequestFactory _requestFactory;

        private readonly IResponseDeserializer _responseDeserializer;
        /// <summary>
        /// Resolves a service description to a Service; DeleteForDescription, SaveForDescription
        /// and Get(orderId, description) all depend on it.
        /// </summary>
        private readonly IServiceProxyContract _serviceProxy;

        public OrderServiceProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer, IServiceProxyContract serviceProxy)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
            _serviceProxy = serviceProxy;
        }


        public void DeleteForDescription(string serviceDescription, int jobId, int orderId)
        {
            Service service = _serviceProxy.Get(serviceDescription);
            // An unknown description throws before any request is sent, and the message repeats
            // all the arguments.
            if (service == null)
            {
                throw new Exception(
                    $"Service was null trying to DeleteForDescription with {serviceDescription}, {jobId}, {orderId}");
            }

            IRestRequest request = _requestFactory.CreateRequest("api/orderService", Method.DELETE);
            request.AddParameter("serviceId", service.ServiceId);
            request.AddParameter("jobId", jobId);
            request.AddParameter("orderId", orderId);
            Client.Execute(request);
        }

        public void SaveForDescription(string serviceDescription, string serviceText, int jobId, int orderId)
        {
            Service service = _serviceProxy.Get(serviceDescription);

            if (service == null)
            {
                throw new Exception(string.Format("Service was null trying to SaveForDescription with {0}, {1}, {2}, {3}",
                    serviceDescription, serviceText, jobId, orderId));
            }

            // A single OrderService is assembled from the resolved ServiceId and the caller's
            // values and sent with PUT.
            OrderService os = new OrderService
            {
                JobId = jobId,
                OrderId = orderId,
                ServiceId = service.ServiceId,
                ServiceValueText = serviceText
            };

            IRestRequest request = _requestFactory.CreateRequest("api/orderService", Method.PUT, os);

            Client.Execute(request);
        }

        public OrderService Get(int orderId, string serviceDescription)
        {
            Service service = _serviceProxy.Get(serviceDescription);
            if (service == null)
            {
                // Unlike the delete and save paths, an unknown description returns null here
                // instead of throwing.
                return null;
            }

            // All of the order's services are fetched and then filtered locally by ServiceId; when
            // several match, the first one is returned.
            IEnumerable<OrderService> returnForServiceDescription = Get(orderId).Where(osj => osj.ServiceId == service.ServiceId);

            if (returnForServiceDescription.Count() == 0)
            {
                return null;
            }

            return returnForServiceDescription.First();
        }


        public IEnumerable<OrderServiceInfo> GetOrderServices(int orderId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/orderserviceinfo", Method.GET);
            request.AddParameter("id", orderId);

            IRestResponse response = Client.Execute(request);
            return _responseDeserializer.Deserialize<IEnumerable<OrderServiceInfo>>(response);
        }

        public List<OrderService> Get(int orderId)
        {
            // Only the path is given here, so the HTTP method is whatever the factory uses by
            // default.
            IRestRequest request = _requestFactory.CreateRequest("api/orderService");
            request.AddParameter("orderid", orderId);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<List<OrderService>>(response);
        }

        public void Delete(List<OrderService> servicesToDestroy)
        {
            // The whole list is sent as the DELETE body in one request, with no batching.
            IRestRequest request = _requestFactory.CreateRequest("api/orderService/deleteRange", Method.DELETE, servicesToDestroy);
            Client.Execute(request);
        }

        public void Delete(int orderId)
        {
            // Removes every service of one order, chosen by orderId alone.
            IRestRequest request = _requestFactory.CreateRequest("api/orderService/deleteForOrder", Method.DELETE);
            request.AddParameter("orderId", orderId);
            Client.Execute(request);
        }

        public void Save(List<OrderService> servicesToAdd)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/orderService", Method.POST, servicesToAdd);
            Client.Execute(request);
        }
    }
}
