namespace PrileRex.Common.Models.ApiServer.Enums
{
    /// <summary>
    /// Error codes of the account API.
    /// </summary>
    public enum GenericError
    {
        Unknown = 0,
        LoginRegistered = 1,
        EmailRegistered = 2
    }
}
