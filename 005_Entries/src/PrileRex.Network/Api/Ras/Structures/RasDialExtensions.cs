using System;
using System.Runtime.InteropServices;
using PrileRex.Network.Api.Ras.Enums;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASDIALEXTENSIONS as of Windows NT 4 (WINVER 0x400).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct RasDialExtensions
    {
        public int dwSize;
        public RasDialOptions dwfOptions;
        public IntPtr hwndParent;
        public IntPtr reserved;

        /// <summary>
        /// Sets the options to dial the entry with: no Windows dialog, the program shows the state itself.
        /// </summary>
        public void Load(string entryName)
        {
            this = new RasDialExtensions { dwfOptions = RasDialOptions.DisableConnectedUI | RasDialOptions.DisableReconnectUI };
        }

        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasDialExtensions));
        }
    }
}
