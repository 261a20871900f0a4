/*
 * Holds the RAS device type and name of an entry, either given directly or derived from a
 * strategy.
 */
using PrileRex.Common.Entries.Enums;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// The RAS device an entry dials through.
    /// </summary>
    public class VpnDevice
    {
        public VpnDevice(string type, string name)
        {
            Type = type;
            Name = name;
        }

        /// <summary>
        /// Ssl maps to SSTP, Pptp to PPTP, and every other value, Unknown and Native included, to
        /// L2TP.
        /// </summary>
        public VpnDevice(VpnStrategy strategy)
            : this("vpn", strategy == VpnStrategy.Ssl ? "WAN Miniport (SSTP)" : strategy == VpnStrategy.Pptp ? "WAN Miniport (PPTP)" : "WAN Miniport (L2TP)")
        {
        }

        public string Type { get; private set; }

        public string Name { get; private set; }
    }
}
