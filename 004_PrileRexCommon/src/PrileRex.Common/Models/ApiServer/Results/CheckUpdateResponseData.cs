/*
 * Data contracts for the update-check reply. CheckUpdateResponseData holds the update flags, the
 * current version and an array of Link entries, each pairing a download URL with its type, and
 * IsValid accepts every reply.
 */
using System;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract()]
    [Serializable]
    public class CheckUpdateResponseData : IResponseData
    {
        /// <summary>
        /// Both flags are strings rather than booleans, so callers must interpret the text
        /// themselves.
        /// </summary>
        [DataMember(Name = "must_to_update", Order = 1)]
        public string MustToUpdate { get; set; }

        [DataMember(Name = "update_available", Order = 1)]
        public string IsUpdateAvailable { get; set; }

        [DataMember(Name = "current_version", Order = 1)]
        public string CurrentVersion { get; set; }

        [DataMember(Name = "links", Order = 1)]
        public Link[] Links { get; set; }

        public bool IsValid()
        {
          
            return true;
        }
    }

    [DataContract()]
    [Serializable]
    public class Link
    {
        [DataMember(Name = "url_to_update", Order = 1)]
        public string UrlToUpdate { get; set; }

        [DataMember(Name = "url_type", Order = 1)]
        public string UrlType { get; set; }

        
    }
}
