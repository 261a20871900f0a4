/*
 * Declares the settings contract: start, connect and reconnect switches, account and session
 * values, the default and custom VPN choice, the list of defined VPN ids, and two timeouts. It
 * also carries a property-changed event, register and unregister calls, and an explicit Save.
 */
using System;
using System.ComponentModel;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface ISettingsService
    {
        event EventHandler<PropertyChangedEventArgs> OnPropertyChanged;

        void RegisterService();

        void UnregisterService();

        VsLoggerLevel LoggerLevel { get; }

        bool StartAutomatically { get; set; }

        bool ConnectAutomatically { get; set; }

        bool ReconnectAutomatically { get; set; }

        bool UseCustomVpn { get; set; }

        bool IsNew { get; set; }

        /// <summary>
        /// Has no setter in this contract, so callers cannot assign it directly.
        /// </summary>
        bool HasSession { get; }

        string AccLogin { get; set; }

        string AccEmail { get; set; }

        string AccSessionId { get; set; }

        string DefaultProfile { get; set; }

        string DefaultProfileHash { get; set; }

        Guid CustomVpnId { get; }

        Guid DefaultVpnId { get; }

        VpnStrategyUi DefaultVpnStrategy { get; set; }

        /// <summary>
        /// Exposes the default strategy typed as VpnStrategy; it has no setter here, so only
        /// DefaultVpnStrategy can be assigned.
        /// </summary>
        VpnStrategy DefaultVpnStrategyNative { get; }

        Guid LastConnectedVpnProfileId { get; set; }

        void DefineDefaultVpn(Guid entryId);

        void DefineCustomVpn(Guid entryId);

        Guid[] GetDefinedVpnIds();

        bool IsDefinedVpn(Guid entryId);

        void AddDefinedVpn(Guid entryId);

        void AddDefinedOrphanedVpns();

        TimeSpan WaitToServerResponseTimeout { get; }

        TimeSpan WaitToTaskTimeout { get; }

        void Save();
    }
}
