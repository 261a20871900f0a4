/*
 * Event data for a VPN state change: the new state and the entry it concerns, both fixed at
 * construction.
 */
using System;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;

namespace PrileRex.Common.Models.EventsArgs
{
    public class VpnConnectionStateChangedArgs : EventArgs
    {
        public VpnConnectionStateChangedArgs(VpnState state, VpnEntry entry)
        {
            State = state;
            Entry = entry;
        }

        public VpnState State { get; private set; }

        public VpnEntry Entry { get; private set; }
    }
}
