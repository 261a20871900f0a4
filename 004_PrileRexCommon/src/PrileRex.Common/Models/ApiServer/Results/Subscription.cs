/*
 * A subscription answer read from JSON: product, expiry and a base64 JSON profile, plus an
 * optional server message.
 */
using System;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [Serializable]
    [DataContract]
    public class Subscription : IResponseData
    {
        [DataMember(Name = "result")]
        public SubscriptionData RawResult { get; set; }

        [DataMember(Name = "message")]
        public MessageData Message { get; set; }

        /// <summary>
        /// Explicit, so it can only be reached through IResponseData; true when the result and its
        /// profile string exist, even if that string is empty.
        /// </summary>
        bool IResponseData.IsValid()
        {
            return RawResult != null && RawResult.Profile != null;
        }
    }

    [Serializable]
    [DataContract]
    public class SubscriptionData
    {
        [DataMember(Name = "product_id")]
        public string ProductId { get; set; }

        [DataMember(Name = "expiration_date")]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// The VPN profile, base64 JSON.
        /// </summary>
        [DataMember(Name = "profile")]
        public string Profile { get; set; }
    }
}
