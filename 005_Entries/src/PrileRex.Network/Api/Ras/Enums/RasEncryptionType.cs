namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwEncryptionType (ET_*).
    /// </summary>
    public enum RasEncryptionType
    {
        Require = 1
    }
}
