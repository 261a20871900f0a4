/*
 * Second set of RASENTRY option bits as uint flags; UsePreSharedKey | CacheCredentials =
 * 0x02000010.
 */
using System;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwfOptions2 (RASEO2_*).
    /// </summary>
    [Flags]
    public enum RasEntryOption2 : uint
    {
        DoNotNegotiateMultilink = 0x00000004,
        UsePreSharedKey = 0x00000010,
        ReconnectIfDropped = 0x00000100,
        UseTypicalSettings = 0x00000800,
        IPv6RemoteDefaultGateway = 0x00002000,
        CacheCredentials = 0x02000000
    }
}
