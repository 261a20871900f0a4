/*
 * Holds one notification result from the API server as a data contract: the total message count,
 * the array of messages and a profile hash. Each is bound to the wire names total_msg, messages
 * and udata_hash.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Serialized property order list")]
    [Serializable]
    [DataContract]
    public class NotificationMessages : IResponseData
    {
        [DataMember(Name = "total_msg")]
        public int TotalNumberOfMessages { get; set; }

        [DataMember(Name = "messages")]
        public MessageData[] Messages { get; set; }
        
        [DataMember(Name = "udata_hash")]
        public string ProfileHash { get; set; }

        /// <summary>
        /// Validation always passes, so an instance is accepted even when Messages is null or the
        /// total disagrees with the array length.
        /// </summary>
        bool IResponseData.IsValid()
        {
            return true;
        }
    }
}
