namespace PrileRex.Common.Tools.Wel.Native
{
    /// <summary>
    /// The kinds of token information that GetTokenInformation returns (TOKEN_INFORMATION_CLASS).
    /// </summary>
    internal enum TokenInformation
    {
        /// <summary>
        /// The user account of the token (TOKEN_USER).
        /// </summary>
        TokenUser = 1
    }
}
