/*
 * Null check for a network, callable on a null reference.
 */
namespace PrileRex.Common.Entries
{
    public static class WlanNetworkExt
    {
        public static bool IsValid(this WlanNetwork extensible)
        {
            return extensible != null;
        }
    }
}
