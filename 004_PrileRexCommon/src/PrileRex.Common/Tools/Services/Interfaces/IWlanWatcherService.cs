/*
 * Declares a watcher raising LAN availability changes, using the framework's
 * NetworkAvailabilityEventArgs, and WLAN state changes, plus register and unregister.
 */
using System;
using System.Net.NetworkInformation;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IWlanWatcherService
    {
        event EventHandler<NetworkAvailabilityEventArgs> OnLanStateChanged;

        event EventHandler<WlanConnectionStateChangedArgs> OnWlanStateChanged;

        void RegisterService();

        void UnregisterService();
    }
}
