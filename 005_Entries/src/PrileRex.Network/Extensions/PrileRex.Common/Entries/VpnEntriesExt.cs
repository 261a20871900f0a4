/*
 * Lists the system's phone-book entries and active connections through the RAS API and fills a
 * VpnEntries collection from them. Load makes one entry per phone-book name and loads its stored
 * properties. It then calls CacheEntries and attaches live connection handles by matching
 * connection GUIDs to entry Ids. LoadState builds entries only from the active connections. Both
 * private helpers use the same loop: allocate a buffer, call the API, and if it was too small,
 * allocate again and retry.
 */
namespace PrileRex.Network.Extensions.PrileRex.Common.Entries
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.InteropServices;
    using global::PrileRex.Common.Entries;
    using global::PrileRex.Common.Tools.Wel;
    using global::PrileRex.Common.Utility;
    using global::PrileRex.Common.Tools.Extensions.System.Collections.Generic;
    using global::PrileRex.Network.Api.Ras;
    using global::PrileRex.Network.Api.Ras.Structures;
    using global::PrileRex.Network.Extensions.System;

    public static class VpnEntriesExt
    {
        /// <summary>
        /// This is the result that tells a helper its buffer was too small. The helper then retries
        /// with the size the call wrote back into dwSize.
        /// </summary>
        private const int BufferTooSmall = 603;

        /// <summary>
        /// Loads VPN entries.
        /// </summary>
        public static void Load(this VpnEntries extensible)
        {
            var rawEntries = LoadRawEntries();
            // With no phone-book entries, the method returns before CacheEntries and before any
            // connection is examined.
            if (rawEntries.IsEmpty()) return;

            foreach (RasEntryName rasEntryName in rawEntries)
            {
                var newEntry = new VpnEntry { Name = rasEntryName.szEntryName, PhoneBook = rasEntryName.szPhonebook };
                // Load reads the stored properties by name and sets Id from them, and the GUID
                // match below depends on that Id.
                newEntry.Load();
                extensible.Add(newEntry);
            }

            // This runs once, after every phone-book entry has been added and before any handle is
            // attached.
            extensible.CacheEntries();

            RasConnection[] rawConnections = LoadRawConnections();
            if (rawConnections.IsEmpty()) return;

            foreach (var rawConnection in rawConnections)
            {
                // A connection whose GUID matches no loaded entry is ignored. If several entries
                // share an Id, only the first one gets the handle.
                var entry = extensible.FirstOrDefault(item => item.Id == rawConnection.guidEntry);
                if (entry != null)
                {
                    entry.ConnectionHandle = new VsSafeHandle(rawConnection.hRasConn);
                }
            }
        }

        /// <summary>
        /// Loads the state.
        /// </summary>
        public static void LoadState(this VpnEntries extensible)
        {
            var rawConnections = LoadRawConnections();
            if (rawConnections.IsEmpty()) return;

            foreach (RasConnection rasConnection in rawConnections)
            {
                // Only active connections become entries here. Id, name and phone book come from
                // the connection record, but newEntry.Load() below sets Id again from the stored
                // properties.
                var newEntry = new VpnEntry
                                   {
                                       Id = rasConnection.guidEntry,
                                       Name = rasConnection.szEntryName,
                                       PhoneBook = rasConnection.szPhonebook,
                                       ConnectionHandle = new VsSafeHandle(rasConnection.hRasConn)
                                   };

                newEntry.Load();
                extensible.Add(newEntry);
            }

            extensible.CacheEntries();
        }

        #region Support methods

        /// <summary>
        /// Allocates dwSize bytes and writes one initialised RasEntryName at the start so the API
        /// sees the expected structure size. It then calls RasEnumEntries with a null phone book.
        /// The result array is read out before finally frees the buffer, and finally runs on every
        /// pass, including the retry and the return.
        /// </summary>
        private static RasEntryName[] LoadRawEntries()
        {
            var dwSize = new IntPtr(RasEntryName.GetSize());
            var repeat = true;
            while (repeat)
            {
                repeat = false;
                var entryName = new RasEntryName();
                entryName.Init();

                var lpEntryNamesCount = IntPtr.Zero;
                var lpRasEntryNameBuffer = IntPtr.Zero;
                try
                {
                    lpRasEntryNameBuffer = Marshal.AllocHGlobal(dwSize);
                    Marshal.StructureToPtr(entryName, lpRasEntryNameBuffer, true);

                    var dwResult = RasNativeMethods.RasEnumEntries(IntPtr.Zero, null, lpRasEntryNameBuffer, ref dwSize, ref lpEntryNamesCount);
                    if (dwResult == 0)
                    {
                        var countEntries = lpEntryNamesCount.ToInt32();
                        if (countEntries > 0)
                        {
                            return lpRasEntryNameBuffer.ToStructure<RasEntryName>(countEntries);
                        }
                    }
                    else if (dwResult == BufferTooSmall)
                    {
                        repeat = true;
                    }
                    else
                    {
                        throw RasHelper.CreateException(dwResult);
                    }
                }
                finally
                {
                    lpRasEntryNameBuffer.Free();
                }
            }

            // Reached only when the call succeeds with zero entries, so callers get null rather
            // than an empty array.
            return null;
        }

        /// <summary>
        /// Follows the same grow-and-retry steps as LoadRawEntries, but uses RasEnumConnections to
        /// list active connections.
        /// </summary>
        private static RasConnection[] LoadRawConnections()
        {
            var dwSize = new IntPtr(RasConnection.GetSize());
            var repeat = true;
            while (repeat)
            {
                repeat = false;
                var connection = new RasConnection();
                connection.Init();

                var lpBuffer = IntPtr.Zero;
                try
                {
                    lpBuffer = Marshal.AllocHGlobal(dwSize);
                    Marshal.StructureToPtr(connection, lpBuffer, true);

                    IntPtr lpdwEntriesCount;
                    var dwResult = RasNativeMethods.RasEnumConnections(lpBuffer, ref dwSize, out lpdwEntriesCount);
                    if (dwResult == 0)
                    {
                        var countEntries = lpdwEntriesCount.ToInt32();
                        if (countEntries > 0)
                        {
                            return lpBuffer.ToStructure<RasConnection>(countEntries);
                        }
                    }
                    else if (dwResult == BufferTooSmall)
                    {
                        repeat = true;
                    }
                    else
                    {
                        throw RasHelper.CreateException(dwResult);
                    }
                }
                finally
                {
                    lpBuffer.Free();
                }
            }

            // Reached only when the call succeeds with no active connections, so the caller gets
            // null.
            return null;
        }

        #endregion
    }
}
