/*
 * Wraps the server's order endpoints so callers can read, insert, save, batch-save and delete
 * orders with plain method calls. Each method asks the request factory for a request with a
 * resource path, HTTP method and optional body, runs it on the Client inherited from BaseProxy,
 * and hands the response to the deserializer. Only DeleteInfo, InsertInfo and UpdateWithPreOrder
 * check the status code, and they throw only on a 500. The list overload of Save splits its input
 * into batches of 500 and concatenates the saved orders the server returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static System.Math;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class OrderProxy : BaseProxy, IOrderProxyContract
    {
        /// <summary>
        /// Builds every request from a path, a method and an optional body object; each call here
        /// goes through it before the request runs on the inherited Client.
        /// </summary>
        private readonly IRequestFactory _requestFactory;

        /// <summary>
        /// Turns a raw response into the typed result; methods that return nothing never call it.
        /// </summary>
        private readonly IResponseDeserializer _responseDeserializer;

        public OrderProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory, IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public void Delete(Order jobOrder)
        {
            // The whole order is sent as the DELETE body, and the response is not looked at, so a
            // rejected delete raises nothing here.
            IRestRequest request = _requestFactory.CreateRequest("api/order", Method.DELETE, jobOrder);
            Client.Execute(request);
        }

        public void DeleteInfo(int jobId, int sequence)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/order/deleteinfo", Method.DELETE);
            request.AddParameter("jobId", jobId);
            request.AddParameter("sequence", sequence);
            IRestResponse response = Client.Execute(request);
            // Only a 500 throws, with the server's content in the message; any other failing
            // status returns normally.
            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new Exception("request to " + request.Resource + " errored out!\n" + response.Content);
            }
        }

        public IEnumerable<Order> GetByJob(int jobId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/order", Method.GET);
            request.AddParameter("jobid", jobId);

            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<IEnumerable<Order>>(response);
        }


        public Order InsertInfo(int jobId, int sequence)
        {
            // This is a GET despite the insert name; the body of a non-500 response is read as the
            // resulting Order.
            IRestRequest request = _requestFactory.CreateRequest("api/order/insertinfo_v4", Method.GET);
            request.AddParameter("jobId", jobId);
            request.AddParameter("sequence", sequence);
            IRestResponse response = Client.Execute(request);
            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new Exception("request to " + request.Resource + " errored out!\n" + response.Content);
            }
            return _responseDeserializer.Deserialize<Order>(response);
        }


        public void UpdateWithPreOrder(Job job, bool refresh = false)
        {
            // Only JobId and SchoolId are taken from the job; refresh defaults to false, and
            // nothing comes back.
            IRestRequest request = _requestFactory.CreateRequest("api/order/updatewithpreorder", Method.GET);
            request.AddParameter("jobId", job.JobId);
            request.AddParameter("schoolId", job.SchoolId);
            request.AddParameter("refresh", refresh);
            IRestResponse response = Client.Execute(request);
            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new Exception("request to " + request.Resource + " errored out!\n" + response.Content);
            }
        }

        public Order GetPreOrder(int orderId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/preorder", Method.GET);
            request.AddParameter("orderId", orderId);
            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<Order>(response);
        }

        public List<Order> Save(List<Order> toSave)
        {
            List<Order> saved = new List<Order>();
            int batchSize = 500;
            // The loop runs Count / 500 + 1 times: for 1200 orders that is 3 batches of 500, 500
            // and 200. An empty list still sends one PUT with an empty batch.
            for (int i = 0; i < toSave.Count / batchSize + 1; i++)
            {
                int itemsRemaining = toSave.Count - i * batchSize;
                // Min keeps the last range inside the list, because itemsRemaining is smaller than
                // 500 there.
                List<Order> current = toSave.GetRange(i * batchSize, Min(batchSize, itemsRemaining));
                IRestRequest request = _requestFactory.CreateRequest("api/order/saveRange", Method.PUT, current);
                IRestResponse response = Client.Execute(request);
                // The saved orders come back in batch order, so the result follows the order of
                // the input batches.
                saved.AddRange(_responseDeserializer.Deserialize<List<Order>>(response));
            }
            return saved;
        }

        public int Save(Order order)
        {
            Method action = Method.POST;
            // An OrderId above zero marks an existing order, which is updated with PUT; zero or a
            // negative id is created with POST.
            if (order.OrderId > 0)
            {
                action = Method.PUT;
            }

            IRestRequest request = _requestFactory.CreateRequest("api/order", action, order);

            if (order.OrderId > 0)
            {
                // For an existing order the request built above is replaced by one that also
                // carries the id in the query string.
                request = _requestFactory.CreateRequest($"api/order?id={order.OrderId}", Method.PUT, order);
            }

            IRestResponse response = Client.Execute(request);

            Order orderInfo = _responseDeserializer.Deserialize<Order>(response);

            // The server's OrderId wins: a new order sent with id 0 that comes back as 42 returns
            // 42. If nothing is deserialized, the caller's own id is returned.
            return orderInfo?.OrderId ?? order.OrderId;
        }

        public int SaveWithValidation(Order order, int schoolId)
        {
            // The schoolId travels as the query value "id", and the order goes in the PUT body.
            IRestRequest request = _requestFactory.CreateRequest($"api/order/savewithvalidation?id={schoolId}", Method.PUT, order);

            IRestResponse response = Client.Execute(request);

            ServiceResponse<Order> orderResponse = _responseDeserializer.Deserialize<ServiceResponse<Order>>(response);
            // A response marked invalid becomes a DataException carrying the server's message, so
            // the caller never gets an id for a rejected order.
            if (!orderResponse.IsValid)
            {
                throw new DataException(orderResponse.Message);
            }
            return orderResponse.Value.OrderId;
        }

        public Order GetById(int id)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/order/lookup", Method.GET);
            request.AddParameter("id", id);

            IRestResponse response = Client.Execute(request);

            return _responseDeserializer.Deserialize<Order>(response);
        }

        public int GetMaxSequence(int jobId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/order/maxsequence", Method.GET);
            // The job id is sent under the name "id", and the result is read as a plain integer.
            request.AddParameter("id", jobId);
            IRestResponse response = Client.Execute(request);
            return _responseDeserializer.Deserialize<int>(response);
        }
    }
}
