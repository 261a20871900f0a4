/*
 * Data contracts for the reply that lists VPN servers. AllVpnServers maps each key of the
 * "vpn_servers" object to one Server, and IsValid always returns true, so every parsed reply
 * passes the IResponseData check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract()]
    [Serializable]
    public class AllVpnServers : IResponseData
    {
        /// <summary>
        /// Answer from the server contains the dictionary - protocol and server list for appropriate protocol
        /// </summary>
        [DataMember(Name = "vpn_servers", Order = 1)]
        public Dictionary<string, Server> Servers { get; set; }


        public bool IsValid()
        {
            return true;
        }
    }

    

    /// <summary>
    /// Server has no DataContract attribute, so its public properties are serialized under their
    /// own names, spelled exactly as the JSON keys.
    /// </summary>
    public class Server
    {
        public string country_code
        {
            get;
            set;
        }

        public string hostname
        {
            get;
            set;
        }

        public string ipv4
        {
            get;
            set;
        }

        public string ipv6
        {
            get;
            set;
        }
    }
}
