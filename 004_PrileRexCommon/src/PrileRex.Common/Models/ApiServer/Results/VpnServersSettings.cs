using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract()]
    [Serializable]
    public class VpnServersSettings : IResponseData
    {
        /// <summary>
        /// All members share Order 1, so the serializer writes them alphabetically by name rather
        /// than in declaration order.
        /// </summary>
        [DataMember(Name = "account_status", Order = 1)]
        public string AccountStatus { get; set; }

        /// <summary>
        /// The vpn login which should be used to establish connection.
        /// </summary>
        [DataMember(Name = "vpn_login", Order = 1)]
        public string VpnLogin { get; set; }

        /// <summary>
        /// The vpn password which should be used to establish connection.
        /// </summary>
        [DataMember(Name = "vpn_password", Order = 1)]
        public string VpnPassword { get; set; }
        
        /// <summary>
        /// The vpn pre-shared secret which should be used to establish IPSec connection.
        /// </summary>
        [DataMember(Name = "vpn_shared_secret", Order = 1)]
        public string VpnSharedSecret { get; set; }

        /// <summary>
        /// Answer from the server contains the dictionary protocol - server for the appropriate protocol
        /// </summary>
        [DataMember(Name = "vpn_server_list", Order = 1)]
        public Dictionary<string, string> VpnServersList { get; set; }

        /// <summary>
        /// Every instance passes, so callers must check the credentials and VpnServersList for null
        /// themselves.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
    }
}
