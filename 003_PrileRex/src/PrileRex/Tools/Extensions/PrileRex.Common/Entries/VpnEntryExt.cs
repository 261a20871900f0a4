/*
 * Classifies a VPN entry as defined or custom by asking the settings service whether its Id is a
 * defined VPN.
 */
using PrileRex.Common.Entries;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Services;

namespace PrileRex.Tools.Extensions.PrileRex.Common.Entries
{
    public static class VpnEntryExt
    {
        /// <summary>
        /// An entry failing IsValid is neither defined nor custom, since both methods return false.
        /// For a valid entry the two methods return opposite results of the same settings lookup.
        /// </summary>
        public static bool IsDefinedVpn(this VpnEntry extensible)
        {
            if(extensible.IsValid()){
                ISettingsService settings = VsServicesLocator.GetService<ISettingsService>();
                return settings.IsDefinedVpn(extensible.Id);
            }

            return false;
        }

        public static bool IsCustomVpn(this VpnEntry extensible)
        {
            if(extensible.IsValid()){
                ISettingsService settings = VsServicesLocator.GetService<ISettingsService>();
                return !settings.IsDefinedVpn(extensible.Id);
            }

            return false;
        }
    }
}
