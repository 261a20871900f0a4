/*
 * Mirrors RASDIALPARAMSW for passing an entry's dial settings and credentials to RAS. Each string
 * is marshalled inline as a fixed UTF-16 buffer of SizeConst characters, so longer values are cut
 * to leave room for the terminator. Init must run before use so dwSize matches the marshalled
 * size.
 */
using System;
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASDIALPARAMSW as of Windows 7 (WINVER 0x601).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasDialParameters
    {
        public int dwSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szPhoneNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szCallbackNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szDomain;
        public int dwSubEntry;
        /// <summary>
        /// Pointer-sized, so the struct's size differs between 32-bit and 64-bit processes; Init
        /// measures it at run time rather than relying on a constant.
        /// </summary>
        public IntPtr dwCallbackId;
        public int dwIfIndex;

        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasDialParameters));
        }
    }
}
