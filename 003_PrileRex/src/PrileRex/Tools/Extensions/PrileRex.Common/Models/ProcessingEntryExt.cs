/*
 * Looks up a processing entry's display name among the data service's cached VPN entries by its
 * Id.
 */
using System;
using PrileRex.Common.Tools.ProcessingEntries;
using PrileRex.Common.Models;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Services;

namespace PrileRex.Tools.Extensions.PrileRex.Common.Models
{
    public static class ProcessingEntryExt
    {
        public static string GetName(this ProcessingEntry extensible)
        {
            // A null entry is looked up under Guid.Empty instead of throwing here.
            Guid guid = Guid.Empty;

            if (extensible != null)
                guid = extensible.Id;

            VpnEntryInfo info = VsServicesLocator.GetService<IDataService>().GetCachedEntry(guid);
            return info.Name;
        }
    }
}
