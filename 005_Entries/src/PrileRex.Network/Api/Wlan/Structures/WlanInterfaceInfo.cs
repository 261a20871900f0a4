using System;
using System.Runtime.InteropServices;
using PrileRex.Common.Entries.Enums;

namespace PrileRex.Network.Api.Wlan.Structures
{
    /// <summary>
    /// WLAN_INTERFACE_INFO; a WLAN_INTERFACE_INFO_LIST holds them after its two DWORD counters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WlanInterfaceInfo
    {
        public Guid InterfaceGuid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strInterfaceDescription;
        public WlanState isState;
    }
}
