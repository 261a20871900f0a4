/*
 * Data contract for the IP lookup reply, describing two addresses side by side. The external_*
 * members give the address seen from outside, with its place, company and whether it belongs to a
 * VPN server. The user_* members give the user's own address, place, office and company. Members
 * carry no Order, so their wire order is left to the serializer, and IsValid accepts every reply.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract()]
    [Serializable]
    public class IpDataResponceObj : IResponseData
    {
        /// <summary>
        /// Answer from the server contains the external ip
        /// </summary>
        [DataMember(Name = "external_ip")]
        public string ExternalIp { get; set; }

        [DataMember(Name = "external_country_code")]
        public string ExternalCountryCode { get; set; }

        [DataMember(Name = "external_country")]
        public string ExternalCountry { get; set; }

        [DataMember(Name = "external_city")]
        public string ExternalCity { get; set; }

        [DataMember(Name = "external_company")]
        public string ExternalCompany { get; set; }

        /// <summary>
        /// Coordinates arrive as strings, so any numeric use needs parsing first.
        /// </summary>
        [DataMember(Name = "external_lat")]
        public string ExternalLatitude { get; set; }

        [DataMember(Name = "external_lon")]
        public string ExternalLongitude { get; set; }

        /// <summary>
        /// This is the only non-string member, so when the key is absent it stays false instead of
        /// null.
        /// </summary>
        [DataMember(Name = "external_is_vpn_server")]
        public bool ExternalIsVpnServer { get; set; }

        [DataMember(Name = "external_domain_name")]
        public string ExternalDomainName { get; set; }

        [DataMember(Name = "user_domain_name")]
        public string UserDomainName { get; set; }

        [DataMember(Name = "user_ip")]
        public string UserIp { get; set; }

        [DataMember(Name = "user_country_code")]
        public string UserCountryCode { get; set; }

        [DataMember(Name = "user_country")]
        public string UserCountry { get; set; }

        [DataMember(Name = "user_city")]
        public string UserCity { get; set; }

        [DataMember(Name = "user_lat")]
        public string UserLatitude { get; set; }

        [DataMember(Name = "user_lon")]
        public string UserLongitude { get; set; }

        [DataMember(Name = "user_office")]
        public string UserOffice { get; set; }

        [DataMember(Name = "user_company")]
        public string UserCompany { get; set; }

        [DataMember(Name = "stat_server")]
        public string StatServer { get; set; }

        [DataMember(Name = "user_id")]
        public string UserId { get; set; }

    

        /// <summary>
        /// Implemented explicitly, so IsValid is only reachable through an IResponseData reference;
        /// it always returns true.
        /// </summary>
        bool IResponseData.IsValid()
        {
            return true;
        }
    }
}
