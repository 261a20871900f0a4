/*
 * Credentials record for RasGetCredentials and RasSetCredentials; dwMask selects which string
 * fields are read or written.
 */
using System.Runtime.InteropServices;
using PrileRex.Network.Api.Ras.Enums;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASCREDENTIALSW; with <see cref="RasCredentialsMask.PreSharedKey"/> the key is in szPassword.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasCredentials
    {
        public int dwSize;
        public RasCredentialsMask dwMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szDomain;

        /// <summary>
        /// Two ints plus 257, 257 and 16 two-byte characters give 8 + 514 + 514 + 32 = 1068 bytes.
        /// </summary>
        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasCredentials));
        }
    }
}
