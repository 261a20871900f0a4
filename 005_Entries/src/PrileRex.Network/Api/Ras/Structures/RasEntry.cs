/*
 * Mirrors the RASENTRYW layout field by field so phone-book entries can be read and written
 * through RAS. Sequential layout with Pack = 4 keeps order and alignment in line with the native
 * struct, so inserting, removing or reordering a field shifts every later offset. Strings are
 * inline fixed UTF-16 buffers of SizeConst characters. Init stamps dwSize from the marshalled
 * size, and GetSize is static so a caller can size a buffer before any instance exists.
 */
using System;
using System.Runtime.InteropServices;
using PrileRex.Common.Entries.Enums;
using PrileRex.Network.Api.Ras.Enums;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASENTRYW as of Windows XP (WINVER 0x501).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasEntry
    {
        public int dwSize;
        public RasEntryOption1 dwfOptions1;
        public int dwCountryID;
        public int dwCountryCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string szAreaCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szLocalPhoneNumber;
        public int dwAlternateOffset;
        /// <summary>
        /// Five four-byte addresses kept as plain ints in place of RASIPADDR, which takes the same
        /// four bytes each, so every following offset stays correct.
        /// </summary>
        public int ipaddr, ipaddrDns, ipaddrDnsAlt, ipaddrWins, ipaddrWinsAlt; // RASIPADDR
        public int dwFrameSize;
        public RasNetworkProtocol dwfNetProtocols;
        public RasFramingProtocol dwFramingProtocol;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szScript;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szAutodialDll;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szAutodialFunc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szX25PadType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        public string szX25Address;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        public string szX25Facilities;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        public string szX25UserData;
        public int dwChannels;
        public int dwReserved1, dwReserved2;
        public int dwSubEntries, dwDialMode, dwDialExtraPercent, dwDialExtraSampleSeconds;
        public int dwHangUpExtraPercent, dwHangUpExtraSampleSeconds, dwIdleDisconnectSeconds;
        public RasEntryType dwType;
        public RasEncryptionType dwEncryptionType;
        public int dwCustomAuthKey;
        /// <summary>
        /// A Guid marshals as 16 bytes in place, matching the native GUID field.
        /// </summary>
        public Guid guidId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szCustomDialDll;
        public VpnStrategy dwVpnStrategy;
        public RasEntryOption2 dwfOptions2;
        public int dwfOptions3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szDnsSuffix;
        public int dwTcpWindowSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPrerequisitePbk;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szPrerequisiteEntry;
        public int dwRedialCount;
        public int dwRedialPause;

        /// <summary>
        /// Uses the marshalled size, not the managed one: each ByValTStr string counts as its
        /// inline character buffer, which is the size RAS compares dwSize against.
        /// </summary>
        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(RasEntry));
        }

        public void Init()
        {
            dwSize = GetSize();
        }
    }
}
