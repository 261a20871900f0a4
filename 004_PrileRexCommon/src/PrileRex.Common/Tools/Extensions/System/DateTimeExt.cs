using System;
using System.Globalization;

namespace PrileRex.Common.Tools.Extensions.System
{
    public static class DateTimeExt
    {
        /// <summary>
        /// Converts the instance to ISO 8601 string with a Z suffix; the value itself is not converted to UTC.
        /// </summary>
        public static string ToIso8601(this DateTime extensible)
        {
            // The "s" format has no fractional seconds and no offset, so a Local value still gets
            // Z appended unchanged.
            return extensible.ToString("s", CultureInfo.InvariantCulture) + "Z";
        }
    }
}
