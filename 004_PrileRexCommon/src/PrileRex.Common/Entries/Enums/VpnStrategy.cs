namespace PrileRex.Common.Entries.Enums
{
    /// <summary>
    /// VPN strategy of an entry; the values are the RAS phonebook's (RASENTRY.dwVpnStrategy).
    /// </summary>
    public enum VpnStrategy
    {
        Unknown = -1,
        Native = 0,
        Pptp = 1,
        L2Tp = 3,
        Ssl = 5
    }
}
