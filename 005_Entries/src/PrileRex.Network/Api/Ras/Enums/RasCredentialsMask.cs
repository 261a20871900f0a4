/*
 * Bits telling which credential fields to use; UserName | Password = 3.
 */
using System;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASCREDENTIALS.dwMask (RASCM_*).
    /// </summary>
    [Flags]
    public enum RasCredentialsMask
    {
        UserName = 0x1,
        Password = 0x2,
        Domain = 0x4,
        PreSharedKey = 0x10
    }
}
