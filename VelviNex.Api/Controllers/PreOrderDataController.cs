/*
 * Returns one school's pre-order data as a dictionary from an int key to a list of entries, built
 * by the pre-order data service; the controller only passes the school id from the query string
 * through.
 */
using System.Collections.Generic;
using System.Web.Http;
using VelviNex.Business.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Api.Controllers
{
    /// <summary>
    /// A school's pre-order data, keyed by SubjectDataId.
    /// </summary>
    public class PreOrderDataController : ApiController
    {
        private readonly IPreOrderDataService _preOrderDataService;

        public PreOrderDataController(IPreOrderDataService preOrderDataService)
        {
            _preOrderDataService = preOrderDataService;
        }

        [HttpGet, Route("api/PreOrderData")]
        public Dictionary<int, List<PreOrderData>> Get(int schoolId)
        {
            return _preOrderDataService.GetBySchool(schoolId);
        }
    }
}
