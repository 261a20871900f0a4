/*
 * Bits combine; both options together give 0x40 | 0x80 = 0xC0.
 */
using System;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASDIALEXTENSIONS.dwfOptions (RDEOPT_*).
    /// </summary>
    [Flags]
    public enum RasDialOptions
    {
        DisableConnectedUI = 0x40,
        DisableReconnectUI = 0x80
    }
}
