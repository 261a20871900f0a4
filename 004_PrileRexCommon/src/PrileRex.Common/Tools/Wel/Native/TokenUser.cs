/*
 * Sequential-layout struct matching the Win32 TOKEN_USER record, which holds one
 * SID_AND_ATTRIBUTES describing a token's user.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace PrileRex.Common.Tools.Wel.Native
{
    [StructLayout(LayoutKind.Sequential)]
    [SecurityPermission(SecurityAction.LinkDemand)]
    [SecurityPermission(SecurityAction.InheritanceDemand)]
    internal struct TokenUser
    {
        public SidAndAttributes User;

        public void SetDefault()
        {
            User = default(SidAndAttributes);
        }
    }

}
