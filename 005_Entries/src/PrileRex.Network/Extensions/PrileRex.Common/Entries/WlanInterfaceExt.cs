/*
 * Helpers on WlanInterface: a null check usable as an extension, and a lookup of the first network
 * flagged as connected.
 */
namespace PrileRex.Network.Extensions.PrileRex.Common.Entries
{
    using global::System.Linq;
    using global::PrileRex.Common.Entries;

    public static class WlanInterfaceExt
    {
        public static bool IsValid(this WlanInterface extensible)
        {
            return extensible != null;
        }

        /// <summary>
        /// The network the interface is connected to, or null.
        /// </summary>
        public static WlanNetwork FindOptimalNetwork(this WlanInterface extensible)
        {
            // WlanInterfaces.Load always sets Networks to an array, possibly empty, so for those
            // interfaces this returns null rather than throwing.
            return extensible.Networks.FirstOrDefault(item => item.Connected);
        }
    }
}
