using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Looks up a service by its description.
    /// </summary>
    public interface IServiceProxyContract
    {
        Service Get(string ServiceDesc);
    }
}
