/*
 * Builds a user-facing message for a VsException by choosing a template from its error type and
 * filling in the entry name.
 */
using PrileRex.Common.Utility;
using PrileRex.Common.Tools.Extensions.System;
using System.Globalization;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Models;

namespace PrileRex.Tools.Extensions.PrileRex.Common.Utility
{
    public static class VsExceptionExt
    {
        public static string GetFormatedMessage(this VsException extensible){
            // This is checked before the name lookup because its message needs no entry name.
            if (extensible.ErrorType == VsErrorType.CreateTask)
                return Strings.ErrorCreateDeleteLaunchTask;

            string entryName = extensible.EntryName;
            // When the exception carries no usable name, the name comes from the data service's
            // cached entry for EntryId.
            if (entryName.IsNotValid())
            {
                VpnEntryInfo entryInfo = VsServicesLocator.GetService<IDataService>().GetCachedEntry(extensible.EntryId);
                entryName = entryInfo.Name;
            }

            if (extensible.ErrorType == VsErrorType.Create)
                return string.Format(CultureInfo.InvariantCulture, Strings.ErrorCannotCreateVpnTpl, entryName);

            if (extensible.ErrorType == VsErrorType.Delate)
                return string.Format(CultureInfo.InvariantCulture, Strings.ErrorCannotDeleteVpnTpl, entryName);

            if (extensible.ErrorType == VsErrorType.NetConnect)
                return string.Format(CultureInfo.InvariantCulture, Strings.ErrorCannotConnectVpnTpl, entryName);

            if (extensible.ErrorType == VsErrorType.NetDisconnect)
                return string.Format(CultureInfo.InvariantCulture, Strings.ErrorCannotDisconnectVpnTpl, entryName);

            // Any other error type falls back to the exception's own message.
            return extensible.Message;
        }
    }
}
