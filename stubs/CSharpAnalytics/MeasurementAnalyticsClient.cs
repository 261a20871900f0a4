// Stand-in for the CSharpAnalytics library (MeasurementAnalyticsClient): each hit becomes one line
// "time<TAB>kind<TAB>values" (custom dimensions and metrics set before a hit go with it) for WinFormAutoMeasurement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CSharpAnalytics
{
    /// <summary>
    /// Tracks events, screen views and exceptions, with the custom dimensions and metrics set before them.
    /// </summary>
    public class MeasurementAnalyticsClient
    {
        private readonly SortedDictionary<string, string> custom = new SortedDictionary<string, string>();
        private WinFormAutoMeasurement measurement;

        internal void Start(WinFormAutoMeasurement target, MeasurementConfiguration configuration)
        {
            measurement = target;
            Track("start", "account=" + configuration.AccountId, "app=" + configuration.ApplicationName,
                "version=" + configuration.ApplicationVersion);
        }

        public void TrackEvent(string action, string category)
        {
            Track("event", "category=" + category, "action=" + action);
        }

        public void TrackScreenView(string screenName)
        {
            Track("screenview", "screen=" + screenName);
        }

        public void TrackException(string description, bool isFatal)
        {
            Track("exception", "fatal=" + isFatal, "description=" + description);
        }

        /// <summary>
        /// Sets a custom dimension for the next hit.
        /// </summary>
        public void SetCustomDimension(int index, string value)
        {
            lock (custom) custom["cd" + index] = value;
        }

        /// <summary>
        /// Sets a custom metric for the next hit.
        /// </summary>
        public void SetCustomMetric(int index, long value)
        {
            lock (custom) custom["cm" + index] = value.ToString(CultureInfo.InvariantCulture);
        }

        private void Track(string kind, params string[] values)
        {
            if (measurement == null)
                return; // not started: nothing is measured

            string line;
            lock (custom)
            {
                line = string.Join("\t", new[] { DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture), kind }
                    .Concat(values).Concat(custom.Select(p => p.Key + "=" + p.Value)))
                    .Replace("\r", "\\r").Replace("\n", "\\n");
                custom.Clear();
            }

            measurement.Send(line);
        }
    }
}
