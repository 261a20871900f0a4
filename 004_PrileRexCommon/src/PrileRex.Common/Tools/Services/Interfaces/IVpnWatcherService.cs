/*
 * Declares a watcher raising OnStateChanged with VPN connection state, plus register and
 * unregister calls.
 */
using System;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IVpnWatcherService
    {
        event EventHandler<VpnConnectionStateChangedArgs> OnStateChanged;

        void RegisterService();

        void UnregisterService();
    }
}
