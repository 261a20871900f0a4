/*
 * Data contracts for the statistics API. ConnectIssue reports one failed request with its status
 * and error details. ConnectEvent batches a list of ConnectionEvent entries with the user's id and
 * VPN login, and both records embed the same DeviceInfoRequestData and AppInfo. Each
 * ConnectionEvent may carry resolved addresses, ping times and a NetworkInfo, and EventResponse is
 * the reply that counts saved and rejected events and lists troubles.
 */
using System;
using System.Collections.Generic;

namespace PrileRex.Common.Models.PrileRexStatApi
{
    using System.Runtime.Serialization;

    [DataContract()]
    public class ConnectIssue
    {
        [DataMember(Name = "status_code")]
        public int StatusCode { get; set; }

        [DataMember(Name = "error_code")]
        public int ErrorCode { get; set; }

        [DataMember(Name = "error_message")]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "error_class")]
        public string ErrorClass { get; set; }

        [DataMember(Name = "fail_url")]
        public string FailUrl { get; set; }

        /// <summary>
        /// Stored as a DateTime, whereas ConnectionEvent stores its time as a float, so the two
        /// records encode timestamps differently.
        /// </summary>
        [DataMember(Name = "datetime")]
        public DateTime Date { get; set; }

        [DataMember(Name = "device")]
        public DeviceInfoRequestData DeviceInfo { get; set; }

       
        [DataMember(Name = "app")]
        public AppInfo AppInfo { get; set; }
        
    }

    [DataContract()]
    public class ConnectEvent
    {
        [DataMember(Name = "events")]
        public List<ConnectionEvent> ConnectionEvents { get; set; }

        /// <summary>
        /// This is an int, while IpDataResponceObj carries user_id as a string, so moving the value
        /// between them needs a conversion.
        /// </summary>
        [DataMember(Name = "u_id")]
        public int UserId { get; set; }

        [DataMember(Name = "u_vpn_login")]
        public string UserVpnLogin { get; set; }
        
        [DataMember(Name = "device")]
        public DeviceInfoRequestData DeviceInfo { get; set; }

        
        [DataMember(Name = "app")]
        public AppInfo AppInfo { get; set; }
    }

    [DataContract()]
    public class AppInfo
    {
        [DataMember(Name = "id")]
        public string ApplicationId { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }
    }

    [DataContract()]
    public class DeviceInfoRequestData
    {
        [DataMember(Name = "id")]
        public string DeviceId { get; set; }

        [DataMember(Name = "locale")]
        public string Locale { get; set; }

        [DataMember(Name = "os")]
        public string OS { get; set; }

        [DataMember(Name = "os_version")]
        public string OsVersion { get; set; }

        [DataMember(Name = "manufacturer")]
        public string Manufacturer { get; set; }

        [DataMember(Name = "model")]
        public string Model { get; set; }
    }

    [Serializable]
    [DataContract()]
    public class ConnectionEvent
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Held as a float rather than a DateTime, so whatever unit the caller uses is sent as a
        /// bare number.
        /// </summary>
        [DataMember(Name = "datetime")]
        public float DateTime { get; set; }

        [DataMember(Name = "protocol")]
        public string Protocol { get; set; }

        [DataMember(Name = "vpn_country")]
        public string Country { get; set; }

        [DataMember(Name = "manual")]
        public bool ManualConnect { get; set; }

        [DataMember(Name = "vpn_ip")]
        public string VpnServerIp { get; set; }

        [DataMember(Name = "client_ip")]
        public string UserIp { get; set; }

        [DataMember(Name = "reason")]
        public string Reason { get; set; }

        [DataMember(Name = "resolved_ips")]
        public List<string> ResolvedIps { get; set; }

        /// <summary>
        /// Values are long, the same type as PingReply.RoundtripTime, so round-trip times from
        /// DNSLookup fit without conversion.
        /// </summary>
        [DataMember(Name = "ping")]
        public Dictionary<string, long> PingResults { get; set; }

        [DataMember(Name="net")]
        public NetworkInfo NetworkInfo { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. ResolvedIps, PingResults and NetworkInfo stay
        /// shared, so changing them through the copy also changes the original, and a null argument
        /// throws NullReferenceException.
        /// </summary>
        public static ConnectionEvent Clone(ConnectionEvent connectionevent)
        {
            return (ConnectionEvent)connectionevent.MemberwiseClone();
        }
    }

    [Serializable]
    [DataContract]
    public class NetworkInfo
    {
        [DataMember(Name = "conn_type")]
        public string ConnectionType { get; set; }

        [DataMember(Name = "wifi_bssid")]
        public string WifiBSSID { get; set; }

        [DataMember(Name = "wifi_ssid")]
        public string WiFiSSID { get; set; }

        /// <summary>
        /// ConnectionType is a string, so this enum is never serialized directly; a value must be
        /// turned into text before it is stored there.
        /// </summary>
        public enum ConnectionTypeEnum
        {
            WIFI_INSECURE,
            WIFI_SECURE,
            MOBILE,
            NONE,
            UNKNOWN
        }
    }

    [DataContract()]
    public class EventResponse
    {
        [DataMember(Name = "saved")]
        public int SavedEventsCount { get; set; }

        [DataMember(Name = "rejected")]
        public int RejectedEventsCount { get; set; }

        [DataMember(Name = "troubles")]
        public List<string> Troubles { get; set; }
    }
}
