using System;
using System.ComponentModel;
using System.Text;
using PrileRex.Common.Utility;

namespace PrileRex.Network.Api.Ras
{
    public static class RasHelper
    {
        /// <summary>
        /// Makes the exception for a RAS error code.
        /// </summary>
        public static VsException CreateException(int errorCode)
        {
            return CreateException(errorCode, VsErrorType.Unknown, Guid.Empty, null);
        }

        /// <summary>
        /// Makes the exception for a RAS error code met on an entry, with the system's text for that code.
        /// </summary>
        public static VsException CreateException(int errorCode, VsErrorType errorType, Guid entryId, string entryName)
        {
            var text = new StringBuilder(512);
            var message = RasNativeMethods.RasGetErrorString(errorCode, text, text.Capacity) == 0
                              ? text.ToString()
                              : new Win32Exception(errorCode).Message;
            return new VsException(errorType, errorCode, message, entryId, entryName);
        }
    }
}
