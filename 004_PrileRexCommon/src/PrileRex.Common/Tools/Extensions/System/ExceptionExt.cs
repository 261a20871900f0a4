using System;
using System.Diagnostics.CodeAnalysis;

namespace PrileRex.Common.Tools.Extensions.System
{
    public static class ExceptionExt
    {
        /// <summary>
        /// Gets inner exception and cast to specific type or returns null reference.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static T TryGetInner<T>(this Exception extensible)
            where T : Exception
        {
            if (extensible == null)
            {
                return null;
            }

            // Walks the InnerException chain outward-in and returns the first exception of type T,
            // including subclasses. The end of the chain yields null.
            return extensible is T ? extensible as T : TryGetInner<T>(extensible.InnerException);
        }
    }
}
