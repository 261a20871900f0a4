/*
 * Status record filled by RasGetConnectStatus; dwSize must be set by Init first.
 */
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASCONNSTATUSW as of Windows NT 4 (WINVER 0x400).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasConnectionStatus
    {
        public int dwSize;
        public int rasconnstate;
        public int dwError;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szDeviceName;

        /// <summary>
        /// Three ints plus 17 and 129 two-byte characters give 12 + 34 + 258 = 304 bytes in dwSize.
        /// </summary>
        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasConnectionStatus));
        }
    }
}
