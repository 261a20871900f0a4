using System;
using PrileRex.Common.Entries.Enums;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// A Wi-Fi interface of this machine.
    /// </summary>
    public class WlanInterface
    {
        public Guid Id { get; set; }

        public string Description { get; set; }

        public WlanState State { get; set; }

        /// <summary>
        /// The networks the interface sees.
        /// </summary>
        public WlanNetwork[] Networks { get; set; }
    }
}
