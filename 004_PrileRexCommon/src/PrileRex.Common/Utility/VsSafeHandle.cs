using System;
using System.Runtime.InteropServices;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// Handle of a RAS connection; it is ended by hang-up, not by closing it.
    /// </summary>
    public class VsSafeHandle : SafeHandle
    {
        public VsSafeHandle()
            : base(IntPtr.Zero, true)
        {
        }

        public VsSafeHandle(IntPtr handle)
            : base(IntPtr.Zero, true)
        {
            SetHandle(handle);
        }

        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            return true;
        }
    }
}
