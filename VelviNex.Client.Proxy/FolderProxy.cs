/*
 * Reads and writes folders through the "api/folder" resource, with all calls running on the
 * inherited Client. GetForJob sends a GET with a jobid parameter and deserializes a list. Save
 * chooses between update and create from the folder's id and, after a create, writes the new id
 * back into the caller's object.
 */
using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Entities;
using RestSharp;

namespace VelviNex.Client.Proxy
{
    public class FolderProxy : BaseProxy, IFolderProxyContract
    {
        private readonly IRequestFactory _requestFactory;
        private readonly IResponseDeserializer _responseDeserializer;

        public FolderProxy(IClientFactory clientFactory,
            IRequestFactory requestFactory,
            ITokenFactory tokenFactory,
            IResponseDeserializer responseDeserializer)
            : base(clientFactory, tokenFactory)
        {
            _requestFactory = requestFactory;
            _responseDeserializer = responseDeserializer;
        }

        public List<Folder> GetForJob(int jobId)
        {
            IRestRequest request = _requestFactory.CreateRequest("api/folder", Method.GET);
            request.AddParameter("jobid",jobId);
            IRestResponse response = Client.Execute(request);
            List<Folder> folderResults = _responseDeserializer.Deserialize<List<Folder>>(response);
            return folderResults;
        }

        public void Save(Folder toSave)
        {
            // A positive FolderId is an existing folder and goes out as a PUT with the id as a
            // parameter. Zero or a negative id is treated as new and POSTed. For example, FolderId
            // 7 gives PUT with id=7, and FolderId 0 gives POST.
            if (toSave.FolderId > 0)
            {
                IRestRequest request = _requestFactory.CreateRequest("api/folder", Method.PUT, toSave);
                request.AddParameter("id", toSave.FolderId);
                IRestResponse response = Client.Execute(request);
                // The PUT reply is deserialized, but nothing from it is copied back, so toSave
                // keeps the values it was sent with.
                Folder folder = _responseDeserializer.Deserialize<Folder>(response);
            }
            else
            {
                IRestRequest request = _requestFactory.CreateRequest("api/folder", Method.POST, toSave);
                IRestResponse response = Client.Execute(request);
                Folder folder = _responseDeserializer.Deserialize<Folder>(response);
                // The caller's object takes the id the service assigned, so a later save updates it.
                toSave.FolderId = folder.FolderId;
            }
        }
    }
}
