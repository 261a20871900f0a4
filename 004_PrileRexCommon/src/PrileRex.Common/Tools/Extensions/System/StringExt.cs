/*
 * Null-tolerant string checks: whitespace-only counts as not valid, and containment ignores case.
 */
namespace PrileRex.Common.Tools.Extensions.System
{
    using global::System;

    public static class StringExt
    {
        public static bool IsValid(this string extensible)
        {
            return !string.IsNullOrWhiteSpace(extensible);
        }

        public static bool IsNotValid(this string extensible)
        {
            return !IsValid(extensible);
        }

        public static bool ContainsInvariant(this string extensible, string value)
        {
            // A null receiver gives false; a null value still throws from IndexOf.
            return extensible != null && extensible.IndexOf(value, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
