/*
 * Connection counters filled by RasGetConnectionStatistics; the field order must match the native
 * layout.
 */
using System.Runtime.InteropServices;

namespace PrileRex.Network.Api.Ras.Structures
{
    /// <summary>
    /// RAS_STATS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct RasConnectionStatistics
    {
        public int dwSize;
        public int dwBytesXmited, dwBytesRcved, dwFramesXmited, dwFramesRcved;
        public int dwCrcErr, dwTimeoutErr, dwAlignmentErr, dwHardwareOverrunErr, dwFramingErr, dwBufferOverrunErr;
        public int dwCompressionRatioIn, dwCompressionRatioOut;
        public int dwBps;
        public int dwConnectDuration;

        /// <summary>
        /// Fifteen 4-byte integers make dwSize 60; call Init before the struct is passed in.
        /// </summary>
        public void Init()
        {
            dwSize = Marshal.SizeOf(typeof(RasConnectionStatistics));
        }
    }
}
