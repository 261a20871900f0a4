using System.Collections.Generic;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// A set of phonebook entries.
    /// </summary>
    public class VpnEntries : HashSet<VpnEntry>
    {
        public VpnEntries()
        {
        }

        public VpnEntries(IEnumerable<VpnEntry> entries)
            : base(entries)
        {
        }
    }
}
