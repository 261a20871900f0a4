/*
 * Null-tolerant checks of an entry's validity and connection state.
 */
namespace PrileRex.Common.Entries
{
    public static class VpnEntryExt
    {
        public static bool IsValid(this VpnEntry extensible)
        {
            return extensible != null;
        }

        public static bool IsNotValid(this VpnEntry extensible)
        {
            return !IsValid(extensible);
        }

        public static bool IsConnected(this VpnEntry extensible)
        {
            // False for a null entry, a null handle or an invalid handle; only a live handle
            // counts as connected.
            return IsValid(extensible) && extensible.ConnectionHandle != null && !extensible.ConnectionHandle.IsInvalid;
        }

        public static bool IsNotConnected(this VpnEntry extensible)
        {
            return !IsConnected(extensible);
        }
    }
}
