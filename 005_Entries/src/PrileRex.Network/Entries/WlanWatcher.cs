/*
 * Polls the Wi-Fi interfaces every two seconds and raises a callback for each interface that is
 * new or whose state differs from the previous snapshot. An interface that disappears between
 * snapshots is not reported.
 */
using System;
using System.Linq;
using PrileRex.Common.Entries.Enums;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Tells when the state of a Wi-Fi interface changes, by looking at the interfaces every two seconds.
    /// </summary>
    public class WlanWatcher : PollingWatcher<WlanInterfaces>
    {
        private readonly Action<WlanInterface, WlanNotification> _callback;

        public WlanWatcher(Action<WlanInterface, WlanNotification> callback)
            : base(2000)
        {
            _callback = callback;
        }

        protected override WlanInterfaces Load()
        {
            var interfaces = new WlanInterfaces();
            interfaces.Load();
            return interfaces;
        }

        protected override void Report(WlanInterfaces previous, WlanInterfaces current)
        {
            var states = previous.ToDictionary(item => item.Id, item => item.State);
            foreach (var item in current)
            {
                WlanState state;
                // Example: previous {X: Connected}, current {X: Disconnected, Y: Connected} gives
                // two callbacks; current {X: Connected} gives none.
                if (!states.TryGetValue(item.Id, out state) || state != item.State)
                {
                    _callback(item, new WlanNotification { InterfaceState = item.State });
                }
            }
        }
    }
}
