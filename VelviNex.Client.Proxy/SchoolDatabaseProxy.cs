/*
 * Imports subject data into a school database in batches of 1000, one POST per batch. It returns
 * how many records the server accepted with a 204 before it stopped. The input is copied to a list
 * once so it can be sliced with GetRange.
 */
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using System.Net;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Configuration;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class SchoolDatabaseProxy : BaseProxy, ISchoolDatabaseProxyContract
    {
        /// <summary>
        /// The only dependency; responses are judged by status code alone, so no deserializer is
        /// needed.
        /// </summary>
        private readonly IRequestFactory _requestFactory;
        public SchoolDatabaseProxy(IClientFactory clientFactory, IRequestFactory requestFactory, ITokenFactory tokenFactory) :
            base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
        }

        public int Import(IEnumerable<SubjectData> subjectDatas)
        {
            List<SubjectData> subjectDataList = subjectDatas.ToList();
            int batchSize = 1000;
            int imported = 0;
            // The loop runs Count / 1000 + 1 times: 2500 records give batches of 1000, 1000 and
            // 500. An empty input still sends one POST with an empty batch.
            for (int i = 0; i <= subjectDataList.Count / batchSize; i++)
            {
                int itemsRemaining = subjectDataList.Count - i * batchSize;
                // Min keeps the last slice within the list.
                List<SubjectData> toImport = subjectDataList.GetRange(i * batchSize, Min(batchSize, itemsRemaining));
                IRestRequest request = _requestFactory.CreateRequest("api/schooldatabaseimport", Method.POST, toImport);
                IRestResponse response = Client.Execute(request);
                // Import stops at the first batch that does not return 204. Later batches are
                // never sent, and the rejected batch is not counted.
                if (response.StatusCode != HttpStatusCode.NoContent)
                {
                    return imported;
                }
                imported += toImport.Count;
            }
            return imported;
        }
    }
}
