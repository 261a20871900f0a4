/*
 * Sequential-layout struct matching the Win32 SID_AND_ATTRIBUTES record: a pointer to a SID
 * followed by its attribute flags.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace PrileRex.Common.Tools.Wel.Native
{

    [StructLayout(LayoutKind.Sequential)]
    [SecurityPermission(SecurityAction.LinkDemand)]
    [SecurityPermission(SecurityAction.InheritanceDemand)]
    internal struct SidAndAttributes
    {
        public IntPtr Sid;

        public int Attributes;

        /// <summary>
        /// Resets the struct to a null SID pointer and no attribute flags.
        /// </summary>
        public void SetDefault()
        {
            Sid = default(IntPtr);
            Attributes = 0;
        }
    }

}
