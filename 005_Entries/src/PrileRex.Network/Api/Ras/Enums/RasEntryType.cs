namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwType (RASET_*).
    /// </summary>
    public enum RasEntryType
    {
        Vpn = 2
    }
}
