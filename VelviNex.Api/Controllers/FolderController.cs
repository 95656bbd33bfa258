using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// The signed-in account's folders of a job.
    /// </summary>
    public class FolderController : ApiController
    {
        private readonly IFolderService _folderService;

        public FolderController(IFolderService folderService)
        {
            _folderService = folderService;
        }

        [HttpGet, Route("api/folder")]
        public List<Folder> Get(int jobId)
        {
            return _folderService.GetByJob(jobId, User.Identity.Name);
        }

        /// <summary>
        /// Creates (POST) or updates (PUT); the body alone is read, as the client's id parameter is not sent with it.
        /// </summary>
        [HttpPost, HttpPut, Route("api/folder")]
        public Folder Save(Folder folder)
        {
            _folderService.Save(folder, User.Identity.Name);
            return folder;
        }
    }
}
