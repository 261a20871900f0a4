/*
 * Mirrors the RASDEVINFOW layout so RAS can fill device records; Init must run first so dwSize
 * holds the marshalled size RAS expects to see.
 */
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASDEVINFOW.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasDevice
    {
        public int dwSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string szDeviceName;

        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasDevice));
        }
    }
}
