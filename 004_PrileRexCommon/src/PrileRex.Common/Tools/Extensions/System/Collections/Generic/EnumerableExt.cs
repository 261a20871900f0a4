/*
 * Predicate and emptiness helpers over sequences; the usings sit inside the namespace with
 * global:: because a bare System here would resolve to this namespace's own System part.
 */
namespace PrileRex.Common.Tools.Extensions.System.Collections.Generic
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    public static class EnumerableExt
    {
        public static bool Contains<T>(this IEnumerable<T> extensible, Func<T, bool> predicate)
        {
            return extensible.Any(predicate);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> extensible)
        {
            // A null sequence counts as empty instead of throwing.
            return extensible == null || !extensible.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> extensible)
        {
            return !IsEmpty(extensible);
        }
    }
}
