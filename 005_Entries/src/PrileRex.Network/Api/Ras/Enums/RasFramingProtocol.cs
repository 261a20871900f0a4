namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwFramingProtocol (RASFP_*).
    /// </summary>
    public enum RasFramingProtocol
    {
        Ppp = 1
    }
}
