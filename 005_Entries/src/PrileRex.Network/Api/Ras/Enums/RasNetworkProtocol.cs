/*
 * Protocol bits combine; IpV4 | IpV6 = 0xC enables both.
 */
using System;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwfNetProtocols (RASNP_*).
    /// </summary>
    [Flags]
    public enum RasNetworkProtocol
    {
        IpV4 = 0x4,
        IpV6 = 0x8
    }
}
