/*
 * Holds one RAS phonebook entry: its identity, address, strategy, device, credentials, options and
 * live connection handle.
 */
using System;
using System.Globalization;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Utility;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Represents one entry of the RAS phonebook.
    /// </summary>
    public class VpnEntry
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string PhoneBook { get; set; }

        public string Address { get; set; }

        public VpnStrategy Strategy { get; set; }

        public VpnDevice Device { get; set; }

        public VpnCredential Credential { get; set; }

        /// <summary>
        /// A non-null, valid handle is what marks the entry as connected in
        /// VpnEntryExt.IsConnected.
        /// </summary>
        public VsSafeHandle ConnectionHandle { get; set; }

        public bool OptionReconnectIfDropped { get; set; }

        public bool OptionCacheCredentials { get; set; }

        public TimeSpan ConnectionDuration { get; set; }

        public override string ToString()
        {
            // Formats as name, bracketed id, then address; a null name or address leaves its slot
            // empty.
            return string.Format(CultureInfo.InvariantCulture, "{0} [{1}] {2}", Name, Id, Address);
        }
    }
}
