using System.Collections.Generic;
using ImageConn.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads the ImageConn price sheets of the signed-in account.
    /// </summary>
    public interface IImageConnPriceSheetProxyContract
    {
        List<PriceSheet> GetForAccount();
    }
}
