/*
 * Declares the rasapi32 entry points that list, read, write, validate and delete phonebook
 * entries, manage their credentials, and dial, hang up and query connections. The Unicode imports
 * pair with the Unicode structures; callers pass sized buffers, and RasHelper turns a returned
 * code into a VsException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using PrileRex.Common.Utility;
using PrileRex.Network.Api.Ras.Structures;

namespace PrileRex.Network.Api.Ras
{
    /// <summary>
    /// Calls of rasapi32.dll. Each returns 0 or an error code.
    /// </summary>
    public static class RasNativeMethods
    {
        private const string RasApi = "rasapi32.dll";

        /// <summary>
        /// RasDialFunc: called while dialing asynchronously.
        /// </summary>
        public delegate void RasDialFunc(uint unMsg, int rasconnstate, int dwError);

        /// <summary>
        /// Sizes pass by reference as IntPtr: a call with a null or too-small buffer reports the
        /// needed byte count in lpcb, so the caller can allocate and call again.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasEnumEntries(IntPtr reserved, string lpszPhonebook, IntPtr lprasentryname, ref IntPtr lpcb, ref IntPtr lpcEntries);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasEnumConnections(IntPtr lprasconn, ref IntPtr lpcb, out IntPtr lpcConnections);

        /// <summary>
        /// Uses the same size handshake through lpdwEntryInfoSize.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasGetEntryProperties(string lpszPhonebook, string lpszEntry, IntPtr lpRasEntry, ref IntPtr lpdwEntryInfoSize, IntPtr lpbDeviceInfo, IntPtr lpdwDeviceInfoSize);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasSetEntryProperties(string lpszPhonebook, string lpszEntry, IntPtr lpRasEntry, int dwEntryInfoSize, IntPtr lpbDeviceInfo, int dwDeviceInfoSize);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasValidateEntryName(string lpszPhonebook, string lpszEntry);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasDeleteEntry(string lpszPhonebook, string lpszEntry);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasGetCredentials(string lpszPhonebook, string lpszEntry, ref RasCredentials lpCredentials);

        /// <summary>
        /// When fClearCredentials is true, the fields selected by dwMask are cleared instead of
        /// stored.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasSetCredentials(string lpszPhonebook, string lpszEntry, ref RasCredentials lpCredentials, bool fClearCredentials);

        /// <summary>
        /// With a notifier, dialing runs asynchronously and reports states through the delegate.
        /// The caller must keep the delegate referenced until dialing ends, or the garbage
        /// collector may free it while native code still calls it. The handle is a VsSafeHandle,
        /// whose release does not hang up.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasDial(IntPtr lpRasDialExtensions, string lpszPhonebook, IntPtr lpRasDialParams, int dwNotifierType, RasDialFunc lpvNotifier, out VsSafeHandle lphRasConn);

        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasHangUp(VsSafeHandle hrasconn);

        /// <summary>
        /// Expects a buffer holding a RasConnectionStatus whose dwSize was set by Init.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasGetConnectStatus(VsSafeHandle hrasconn, IntPtr lprasconnstatus);

        /// <summary>
        /// No CharSet, since the statistics structure holds only integers.
        /// </summary>
        [DllImport(RasApi)]
        public static extern int RasGetConnectionStatistics(VsSafeHandle hRasConn, IntPtr lpStatistics);

        /// <summary>
        /// RasHelper calls this with a 512-character buffer and falls back to the Win32 message
        /// when it fails.
        /// </summary>
        [DllImport(RasApi, CharSet = CharSet.Unicode)]
        public static extern int RasGetErrorString(int uErrorValue, StringBuilder lpszErrorString, int cBufSize);
    }
}
