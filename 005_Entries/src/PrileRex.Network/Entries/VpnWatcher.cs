/*
 * Polls the RAS connections once a second and turns differences between snapshots into Connected
 * and Disconnected callbacks. Each snapshot is keyed by entry Id, so a connection is reported only
 * when its Id appears or vanishes; a change in a connection present in both snapshots produces
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrileRex.Common.Entries.Enums;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Tells when a RAS connection comes up or goes away, by looking at the connections every second.
    /// </summary>
    public class VpnWatcher : PollingWatcher<Dictionary<Guid, VpnEntry>>
    {
        private readonly Action<VpnState, VpnEntry> _callback;

        public VpnWatcher(Action<VpnState, VpnEntry> callback)
            : base(1000)
        {
            _callback = callback;
        }

        protected override Dictionary<Guid, VpnEntry> Load()
        {
            var entries = new VpnEntries();
            entries.LoadState();
            // ToDictionary throws on a repeated Id; PollingWatcher.OnTick catches and logs that,
            // keeps the old snapshot and skips the tick.
            return entries.ToDictionary(item => item.Id);
        }

        protected override void Report(Dictionary<Guid, VpnEntry> previous, Dictionary<Guid, VpnEntry> current)
        {
            // Example: previous {A}, current {A, B} gives one Connected call for B; previous {A,
            // B}, current {B} gives one Disconnected call for A.
            foreach (var item in current.Where(item => !previous.ContainsKey(item.Key)))
            {
                _callback(VpnState.Connected, item.Value);
            }

            foreach (var item in previous.Where(item => !current.ContainsKey(item.Key)))
            {
                _callback(VpnState.Disconnected, item.Value);
            }
        }
    }
}
