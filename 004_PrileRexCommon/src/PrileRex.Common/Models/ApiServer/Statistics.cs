/*
 * One recorded event read or written as JSON: app version, event name, user, begin and end times,
 * and nested details such as reason, server and log message.
 */
using System;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer
{
    /// <summary>
    /// One recorded event of the program, sent with support tickets.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Statistics
    {
        [DataMember(Name = "app_version")]
        public string AppVersion { get; set; }

        [DataMember(Name = "event")]
        public string Event { get; set; }

        [DataMember(Name = "user")]
        public string User { get; set; }

        /// <summary>
        /// Dates travel as strings, so their format is whatever the writer chose; nothing here
        /// parses them.
        /// </summary>
        [DataMember(Name = "begin_date")]
        public string BeginDate { get; set; }

        [DataMember(Name = "end_date")]
        public string EndDate { get; set; }

        /// <summary>
        /// A null Info is written as a JSON null.
        /// </summary>
        [DataMember(Name = "info")]
        public StatisticsInfo Info { get; set; }
    }

    [Serializable]
    [DataContract]
    public class StatisticsInfo
    {
        [DataMember(Name = "reason")]
        public string Reason { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "server")]
        public string Server { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Serialised as a JSON number, unlike the string members around it.
        /// </summary>
        [DataMember(Name = "vpn_shield")]
        public int VpnShield { get; set; }

        [DataMember(Name = "log_message")]
        public string LogMessage { get; set; }
    }
}
