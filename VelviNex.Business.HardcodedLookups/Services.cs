/*
 * Supplies six fixed service definitions keyed by ServiceId, built once when Instance is first
 * read. Repository exposes them read-only by wrapping the private list rather than copying it.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.HardcodedLookups
{
    public class Services
    {
        #region Singleton Instance

        private static Services _instance;

        private readonly List<Service> _simulatedRepository;

        public IList<Service> Repository
        {
            get { return _simulatedRepository.AsReadOnly(); }
        }
        private Services()
        {
            // Ids skip 1004, so they are not positions. Only "Personalized _Wallets" (1003) and
            // "Green Screen" (1005) set ServiceValue to true with a ValueDesc; the other four
            // leave both at the Service defaults.
            _simulatedRepository = new List<Service>
            {
                new Service { ServiceId = 1002, ServiceDesc = "Facial _Retouching"},
                new Service { ServiceId = 1003, ServiceDesc = "Personalized _Wallets", ServiceValue = true, ValueDesc = "Name on Wallet"},
                new Service { ServiceId = 1005, ServiceDesc = "Green Screen", ServiceValue = true, ValueDesc = "Green Screen"},
                new Service { ServiceId = 1006, ServiceDesc = "Remove Glass Glare"},
                new Service { ServiceId = 1007, ServiceDesc = "Remove Stray Hairs"},
                new Service { ServiceId = 1008, ServiceDesc = "_Spray"}
            };
        }

        /// <summary>
        /// Builds the list on the first read and returns the same Services object afterwards.
        /// </summary>
        public static Services Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Services();
                }
                return _instance;
            }
        }

        #endregion Singleton Instance
    }
}
