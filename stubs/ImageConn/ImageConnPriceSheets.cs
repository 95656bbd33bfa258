// Stand-in for the ImageConn partner's system, where the studios and their price sheets live: the
// real one is not part of this program. It reads them from ImageConn.json in the application folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ImageConn.Entities;
using Newtonsoft.Json.Linq;

namespace VelviNex.Stubs.ImageConn
{
    /// <summary>
    /// The studios and price sheets of ImageConn.json, looked up by account number.
    /// </summary>
    public class ImageConnPriceSheets
    {
        public const string DataFileName = "ImageConn.json";

        /// <summary>
        /// The price sheets of the studio whose AccountNumber is the given one; none when no
        /// studio has it.
        /// </summary>
        public List<PriceSheet> GetForAccount(string accountNumber)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName)));
            var studioIds = data["Studios"].ToObject<List<Studio>>()
                .Where(s => s.AccountNumber == accountNumber).Select(s => s.StudioID).ToList();
            return data["PriceSheets"].ToObject<List<PriceSheet>>().Where(p => studioIds.Contains(p.StudioID)).ToList();
        }
    }
}
