using System;
using System.Globalization;

namespace PrileRex.Common.Models
{
    /// <summary>
    /// Cached snapshot of a phonebook entry.
    /// </summary>
    public class VpnEntryInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} [{1}]", Name, Id);
        }
    }
}
