/*
 * Lookup and filtering helpers over a set of phonebook entries, plus a process-wide cache of
 * id-to-name snapshots that outlives the entries. CacheEntries fills the cache and GetCachedEntry
 * reads it, so the names of entries removed later can still be shown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrileRex.Common.Models;

namespace PrileRex.Common.Entries
{
    public static class VpnEntriesExt
    {
        /// <summary>
        /// Static, so it is shared by every set and all threads; the code here only adds or
        /// overwrites entries.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, VpnEntryInfo> Cache = new ConcurrentDictionary<Guid, VpnEntryInfo>();

        public static VpnEntry Get(this VpnEntries extensible, Guid id)
        {
            return extensible.FirstOrDefault(item => item.Id == id);
        }

        public static VpnEntry Get(this VpnEntries extensible, string name)
        {
            // The comparison ignores case, so "Home" finds "HOME"; if there are duplicates, the
            // first one enumerated wins.
            return extensible.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        public static bool HasConnected(this VpnEntries extensible)
        {
            return extensible.Any(item => item.IsConnected());
        }

        public static IEnumerable<VpnEntry> GetConnected(this VpnEntries extensible)
        {
            return extensible.Where(item => item.IsConnected());
        }

        /// <summary>
        /// Keeps a snapshot of each entry, so that its name can be told after it is gone.
        /// </summary>
        public static void CacheEntries(this VpnEntries extensible)
        {
            foreach (var entry in extensible)
            {
                Cache[entry.Id] = new VpnEntryInfo { Id = entry.Id, Name = entry.Name };
            }
        }

        public static VpnEntryInfo GetCachedEntry(this VpnEntries extensible, Guid id)
        {
            VpnEntryInfo result;
            // An id that was never cached gives an info with that id and a null name.
            return Cache.TryGetValue(id, out result) ? result : new VpnEntryInfo { Id = id };
        }
    }
}
