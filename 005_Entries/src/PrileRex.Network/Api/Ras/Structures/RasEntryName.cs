/*
 * Mirrors RASENTRYNAMEW, the record RAS fills for each entry when listing phone-book entries;
 * GetSize gives the per-element stride for sizing a buffer of several, and Init stamps dwSize.
 */
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RASENTRYNAMEW as of Windows 2000 (WINVER 0x500).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasEntryName
    {
        public int dwSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
        public int dwFlags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szPhonebook;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(RasEntryName));
        }

        public void Init()
        {
            dwSize = GetSize();
        }
    }
}
