/*
 * RASENTRY option bits, combinable as uint flags.
 */
using System;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwfOptions (RASEO_*).
    /// </summary>
    [Flags]
    public enum RasEntryOption1 : uint
    {
        SpecificIPAddress = 0x00000002,
        SpecificNameServers = 0x00000004,
        RemoteDefaultGateway = 0x00000010,
        RequireEncryptedPassword = 0x00000400,
        RequireDataEncryption = 0x00001000,
        RequireEap = 0x00020000,
        /// <summary>
        /// The bitwise complement of 0x400, that is 0xFFFFFBFF: a mask to clear that bit with
        /// &amp;, not a flag to set.
        /// </summary>
        NotRequireEncryptedPassword = ~RequireEncryptedPassword
    }
}
