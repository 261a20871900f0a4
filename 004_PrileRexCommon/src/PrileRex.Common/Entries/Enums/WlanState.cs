/*
 * Interface states carried by WlanInterface and WlanNotification; the numbers are fixed because
 * they must equal the native codes.
 */
namespace PrileRex.Common.Entries.Enums
{
    /// <summary>
    /// Interface state, as wlanapi's WLAN_INTERFACE_STATE.
    /// </summary>
    public enum WlanState
    {
        NotReady = 0,
        Connected = 1,
        AdHocNetworkFormed = 2,
        Disconnecting = 3,
        Disconnected = 4,
        Associating = 5,
        Discovering = 6,
        Authenticating = 7,
        Roaming = 8
    }
}
