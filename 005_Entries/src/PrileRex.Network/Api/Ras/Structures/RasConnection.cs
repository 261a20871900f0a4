/*
 * Connection record for RasEnumConnections; its string fields are fixed Unicode arrays whose sizes
 * include the terminating null.
 */
using System;
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASCONNW as of Windows 2000 (WINVER 0x500).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasConnection
    {
        public int dwSize;
        public IntPtr hRasConn;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPhonebook;
        public int dwSubEntry;
        public Guid guidEntry;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(RasConnection));
        }

        /// <summary>
        /// Must run before the struct is passed to RAS, which reads dwSize to pick the layout; the
        /// size grows with pointer width because hRasConn is an IntPtr.
        /// </summary>
        public void Init()
        {
            dwSize = GetSize();
        }
    }
}
