/*
 * Declares the wlanapi.dll entry points in the order they are used: open a client handle,
 * enumerate interfaces, get each interface's visible networks, free each returned list, then close
 * the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Wlan
{
    /// <summary>
    /// Calls of wlanapi.dll. Each returns 0 or an error code; lists are freed with WlanFreeMemory.
    /// </summary>
    public static class WlanNativeMethods
    {
        private const string WlanApi = "wlanapi.dll";

        /// <summary>
        /// Version requested from WlanOpenHandle; the version actually agreed comes back through
        /// its out parameter.
        /// </summary>
        public const int ClientVersion = 2;

        /// <summary>
        /// WLAN_AVAILABLE_NETWORK_CONNECTED.
        /// </summary>
        public const int AvailableNetworkConnected = 1;

        [DllImport(WlanApi)]
        public static extern int WlanOpenHandle(int dwClientVersion, IntPtr pReserved, out int pdwNegotiatedVersion, out IntPtr phClientHandle);

        [DllImport(WlanApi)]
        public static extern int WlanCloseHandle(IntPtr hClientHandle, IntPtr pReserved);

        [DllImport(WlanApi)]
        public static extern int WlanEnumInterfaces(IntPtr hClientHandle, IntPtr pReserved, out IntPtr ppInterfaceList);

        [DllImport(WlanApi)]
        public static extern int WlanGetAvailableNetworkList(IntPtr hClientHandle, ref Guid pInterfaceGuid, int dwFlags, IntPtr pReserved, out IntPtr ppAvailableNetworkList);

        /// <summary>
        /// Lists returned by the enumeration calls come from the WLAN API's own allocator and are
        /// released through this call, not Marshal.FreeHGlobal.
        /// </summary>
        [DllImport(WlanApi)]
        public static extern void WlanFreeMemory(IntPtr pMemory);
    }
}
