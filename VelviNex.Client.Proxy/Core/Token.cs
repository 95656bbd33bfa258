using System;
using Newtonsoft.Json;

namespace VelviNex.Client.Proxy.Core
{
    /// <summary>
    /// The bearer token answered by the sign-in endpoint.
    /// </summary>
    public class Token
    {
        private DateTime _issuedOn;
        private DateTime _expiresOn;

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Lifetime in seconds.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Read from an RFC1123 (GMT) date and kept in local time, like DateTime.Now.
        /// </summary>
        [JsonProperty(".issued")]
        public DateTime IssuedOn
        {
            get { return _issuedOn; }
            set { _issuedOn = value.ToLocalTime(); }
        }

        /// <summary>
        /// Read from an RFC1123 (GMT) date and kept in local time, like DateTime.Now.
        /// </summary>
        [JsonProperty(".expires")]
        public DateTime ExpiresOn
        {
            get { return _expiresOn; }
            set { _expiresOn = value.ToLocalTime(); }
        }
    }
}
