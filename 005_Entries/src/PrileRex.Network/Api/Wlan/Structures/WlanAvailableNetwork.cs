/*
 * Mirrors WLAN_AVAILABLE_NETWORK so entries can be read out of a native list with
 * Marshal.PtrToStructure; field order and widths must match, because the list is walked by
 * stepping the marshalled size per element.
 */
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Wlan.Structures
{
    /// <summary>
    /// WLAN_AVAILABLE_NETWORK; a WLAN_AVAILABLE_NETWORK_LIST holds them after its two DWORD counters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WlanAvailableNetwork
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strProfileName;
        /// <summary>
        /// Together with ucSSID this forms the DOT11_SSID; only the first uSSIDLength of the 32
        /// bytes hold the name.
        /// </summary>
        public int uSSIDLength; // DOT11_SSID dot11Ssid
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ucSSID;
        public int dot11BssType;
        public int uNumberOfBssids;
        /// <summary>
        /// A bool in a struct marshals by default as a four-byte Win32 BOOL, matching the native
        /// field width.
        /// </summary>
        public bool bNetworkConnectable;
        public int wlanNotConnectableReason;
        public int uNumberOfPhyTypes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] dot11PhyTypes;
        public bool bMorePhyTypes;
        public int wlanSignalQuality;
        public bool bSecurityEnabled;
        public int dot11DefaultAuthAlgorithm;
        public int dot11DefaultCipherAlgorithm;
        public int dwFlags;
        public int dwReserved;
    }
}
