/*
 * Helpers that turn a VpnServer's region code into an English region name and split its
 * comma-separated strategy list.
 */
using System;
using System.Globalization;
using System.Linq;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Models.ApiServer.Results
{
    public static class VpnServerExt
    {
        public static string GetDisplayRegionName(this VpnServer extensible)
        {
            try
            {
                // RegionInfo throws for names it does not recognise; that failure is logged and
                // null is returned instead.
                return new RegionInfo(extensible.RegionName).EnglishName;
            }
            catch (Exception ex)
            {
                VsLogger.Error("Get display region name  failed. {0}{1}", Environment.NewLine, ex);
            }

            return null;
        }

        public static string[] GetStrategies(this VpnServer extensible)
        {
            // Entries are trimmed but empty ones are kept, so "a, ,b" yields "a", "" and "b".
            var strategies = extensible.RawStrategies.Split(',');
            return strategies.Select(item => item.Trim()).ToArray();
        }
    }
}
