/*
 * Two connection states carried by VPN state-change events.
 */
namespace PrileRex.Common.Entries.Enums
{
    public enum VpnState
    {
        Disconnected,
        Connected
    }
}
