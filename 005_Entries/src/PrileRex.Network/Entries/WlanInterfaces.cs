/*
 * Builds the list of Wi-Fi interfaces from wlanapi.dll. Load opens a client handle, reads the
 * interface list, then reads each interface's visible networks, and closes the handle in a finally
 * block. LoadList wraps each native list call: it skips the two-DWORD header, takes the item count
 * from the first DWORD and frees the list afterwards. Failures are logged and give empty results
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Wel;
using PrileRex.Network.Api.Wlan;
using PrileRex.Network.Api.Wlan.Structures;
using PrileRex.Network.Extensions.System;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// The Wi-Fi interfaces of this machine, each with the networks it sees.
    /// </summary>
    public class WlanInterfaces : List<WlanInterface>
    {
        /// <summary>
        /// Size of the two DWORD counters that start a WLAN list.
        /// </summary>
        private const int ListHeaderSize = 8;

        public void Load()
        {
            // Cleared first so that a failed open leaves the list empty rather than holding
            // results from an earlier Load.
            Clear();
            int version;
            IntPtr client;
            var dwResult = WlanNativeMethods.WlanOpenHandle(WlanNativeMethods.ClientVersion, IntPtr.Zero, out version, out client);
            if (dwResult != 0)
            {
                VsLogger.Warning("WlanInterfaces.Load: WLAN not available. Error: {0}", dwResult);
                return;
            }

            try
            {
                foreach (var info in LoadList<WlanInterfaceInfo>((out IntPtr ptr) => WlanNativeMethods.WlanEnumInterfaces(client, IntPtr.Zero, out ptr)))
                {
                    // Copied to a local because the call passes it by ref, which a field of the
                    // read-only foreach variable cannot be.
                    var id = info.InterfaceGuid;
                    // If one interface's network list fails, that interface gets an empty Networks
                    // array and the other interfaces are still loaded.
                    var networks = LoadList<WlanAvailableNetwork>((out IntPtr ptr) => WlanNativeMethods.WlanGetAvailableNetworkList(client, ref id, 0, IntPtr.Zero, out ptr));
                    // Ssid decodes only the first uSSIDLength bytes as UTF-8; Connected tests just
                    // the connected bit of dwFlags, so other flag bits have no effect.
                    Add(new WlanInterface
                        {
                            Id = info.InterfaceGuid,
                            Description = info.strInterfaceDescription,
                            State = info.isState,
                            Networks = networks.Select(item => new WlanNetwork
                                {
                                    Ssid = Encoding.UTF8.GetString(item.ucSSID, 0, item.uSSIDLength),
                                    Security = item.bSecurityEnabled,
                                    Connected = (item.dwFlags & WlanNativeMethods.AvailableNetworkConnected) != 0,
                                }).ToArray(),
                        });
                }
            }
            finally
            {
                // Runs even when an enumeration or marshalling step throws, so the client handle
                // is not left open.
                WlanNativeMethods.WlanCloseHandle(client, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The interface that is connected, or null.
        /// </summary>
        public WlanInterface FindOptimalInterface()
        {
            // With several connected interfaces, the first in enumeration order wins.
            return this.FirstOrDefault(item => item.State == WlanState.Connected);
        }

        /// <summary>
        /// A delegate type is needed because the call has an out parameter, which Func cannot
        /// express.
        /// </summary>
        private delegate int ListCall(out IntPtr list);

        /// <summary>
        /// Makes a call that gives a WLAN list and reads its items.
        /// </summary>
        private static T[] LoadList<T>(ListCall call)
        {
            IntPtr list;
            var dwResult = call(out list);
            if (dwResult != 0)
            {
                VsLogger.Warning("WlanInterfaces.Load: Error: {0}", dwResult);
                return new T[0];
            }

            try
            {
                // Example: a list whose first DWORD is 3 has its items starting 8 bytes in, read
                // at steps of Marshal.SizeOf(T).
                return (list + ListHeaderSize).ToStructure<T>(Marshal.ReadInt32(list));
            }
            finally
            {
                // Safe to free here because PtrToStructure has already copied each item into
                // managed memory.
                WlanNativeMethods.WlanFreeMemory(list);
            }
        }
    }
}
