/*
 * Enums for the statistics API that name connection event types and the reasons behind them.
 */
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.PrileRexStatApi
{
    [DataContract()]
    public enum EventType
    {
        /// <summary>
        /// EnumMember without a Value serializes each member under its own name, so these lowercase
        /// names and the uppercase ReasonType names are the wire text; renaming one changes what is
        /// sent.
        /// </summary>
        [EnumMember()]
        started,
        [EnumMember()]
        failed,
        [EnumMember()]
        dropped,
        [EnumMember()]
        finished,
        [EnumMember()]
        established,
    }

    [DataContract()]
    public enum ReasonType
    {
        [EnumMember()]
        MANUAL,
        [EnumMember()]
        SERVICE,
        [EnumMember()]
        RECONNECT,
        [EnumMember()]
        NETWORK,
        [EnumMember()]
        OTHER,
        [EnumMember()]
        CRASH,
        [EnumMember()]
        VPN_AUTH_FAILED,
        [EnumMember()]
        VPN_TUN_SETUP_ERROR,
        [EnumMember()]
        UNKNOWN,
    }
}
