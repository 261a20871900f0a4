using System;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// A Wi-Fi interface of this machine.
    /// </summary>
    public class WlanInterface
    {
        public Guid Id { get; set; }

        public string Description { get; set; }
    }
}
