/*
 * The VPN profile read from JSON: account credentials, the pre-shared key and the servers it may
 * dial.
 */
using System;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [Serializable]
    [DataContract]
    public class Profile
    {
        [DataMember(Name = "login")]
        public string Login { get; set; }

        [DataMember(Name = "password")]
        public string Password { get; set; }

        [DataMember(Name = "shared_secret")]
        public string SharedSecret { get; set; }

        /// <summary>
        /// Stays null when the JSON has no servers member, so readers must allow for null.
        /// </summary>
        [DataMember(Name = "servers")]
        public VpnServer[] Servers { get; set; }
    }

    [Serializable]
    [DataContract]
    public class VpnServer
    {
        [DataMember(Name = "address")]
        public string Address { get; set; }

        [DataMember(Name = "region")]
        public string RegionName { get; set; }

        /// <summary>
        /// Kept as the raw string; nothing here parses it.
        /// </summary>
        [DataMember(Name = "strategies")]
        public string RawStrategies { get; set; }
    }
}
