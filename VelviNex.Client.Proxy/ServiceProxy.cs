/*
 * Finds a Service by description in Services.Instance.Repository with a linear scan. The
 * comparison is an exact, case-sensitive string equality; the first match is returned and null if
 * none matches.
 */
using VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Contracts;
using VelviNex.Entities;

namespace VelviNex.Client.Proxy
{
    public class ServiceProxy : IServiceProxyContract
    {
        public Service Get(string ServiceDesc)
        {
            // Every call scans the repository from the start; nothing is cached here.
            foreach (Service s in Services.Instance.Repository)
            {
                if (s.ServiceDesc == ServiceDesc)
                    return s;
            }
            return null;
        }
    }
}
