/*
 * Turns wired-network availability changes and WLAN notifications into events. The constructor
 * hooks a WLAN watcher to FireWlanStateChanged. RegisterService also subscribes to the framework's
 * NetworkAvailabilityChanged, which reaches FireLanStateChanged. Both fire paths share one lock,
 * pause for a second, reset the data service's interfaces and then raise their event. For some
 * WLAN states the handler is raised only after a bounded wait for the network to become available.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(IWlanWatcherService), typeof(WlanWatcherService))]
    public class WlanWatcherService : IWlanWatcherService
    {
        /// <summary>
        /// Per-thread like the VPN watcher: Register and Unregister must run on the thread that
        /// constructed the service.
        /// </summary>
        [ThreadStatic]
        private static WlanWatcher _watcher;

        /// <summary>
        /// Serialises the two fire paths, so LAN and WLAN notifications are handled one after
        /// another, including their sleeps and the handlers themselves.
        /// </summary>
        private readonly object _locker;

        private IDataService _svcData;
        /// <summary>
        /// Lazily resolved once per instance and then reused.
        /// </summary>
        private IDataService SvcData
        {
            get { return _svcData ?? (_svcData = VsServicesLocator.GetService<IDataService>()); }
        }

        #region Handler OnLanStateChanged

        private event EventHandler<NetworkAvailabilityEventArgs> _OnLanStateChanged;

        public event EventHandler<NetworkAvailabilityEventArgs> OnLanStateChanged
        {
            add
            {
                var current = _OnLanStateChanged;
                EventHandler<NetworkAvailabilityEventArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<NetworkAvailabilityEventArgs>)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnLanStateChanged, updated, comparand);
                } while (current != comparand);
            }
            remove
            {
                var current = _OnLanStateChanged;
                EventHandler<NetworkAvailabilityEventArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<NetworkAvailabilityEventArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnLanStateChanged, updated, comparand);
                } while (current != comparand);
            }
        }

        /// <summary>
        /// Holds the lock for at least one second, and subscribers run inside it, so a slow handler
        /// delays every later LAN or WLAN notification.
        /// </summary>
        private void FireLanStateChanged(NetworkAvailabilityEventArgs data)
        {
            lock(_locker)
            {
                // запускаем с задержкой в 1 секунду, чтоб в случае отключения, дождаться нормального состояния сети
                Thread.Sleep(1000);

                // Interfaces are reset before handlers run, so handlers read fresh interface data.
                SvcData.ResetInterfaces();
                if(_OnLanStateChanged != null)
                    _OnLanStateChanged(this, data);
            }
        }

        #endregion

        #region Handler OnWlanStateChanged

        private event EventHandler<WlanConnectionStateChangedArgs> _OnWlanStateChanged;

        public event EventHandler<WlanConnectionStateChangedArgs> OnWlanStateChanged
        {
            add
            {
                var current = _OnWlanStateChanged;
                EventHandler<WlanConnectionStateChangedArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<WlanConnectionStateChangedArgs>)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnWlanStateChanged, updated, comparand);
                } while(current != comparand);
            }
            remove
            {
                var current = _OnWlanStateChanged;
                EventHandler<WlanConnectionStateChangedArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<WlanConnectionStateChangedArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnWlanStateChanged, updated, comparand);
                } while(current != comparand);
            }
        }

        /// <summary>
        /// The extra wait applies only to Associating, Connected, Disconnecting and Roaming; any
        /// other state raises the handler right after the one-second pause.
        /// </summary>
        private void FireWlanStateChanged(WlanInterface interfaceData, WlanNotification notificationData)
        {
            lock(_locker)
            {
                // запускаем с задержкой в 1 секунду, чтоб в случае отключения, дождаться нормального состояния сети
                Thread.Sleep(1000);

                SvcData.ResetInterfaces();
                var handler = _OnWlanStateChanged;
                if(handler != null)
                {
                    if(notificationData.InterfaceState == WlanState.Associating || notificationData.InterfaceState == WlanState.Connected || notificationData.InterfaceState == WlanState.Disconnecting
                       || notificationData.InterfaceState == WlanState.Roaming)
                    {
                        // если наступило событие Connected, то un Data может быть еще не готов
                        // для этого, ждем до 7,5 секунд, пока он появится
                        new RetryHelper(5, 1500)
                            .TryDoIt(attempt =>
                                     {
                                         VsLogger.Information("Waiting, until network changed state to \"{0}\". Attempt: {1}.",
                                                              notificationData.InterfaceState, attempt);

                                         // Returns true while the data service still reports no
                                         // network. The handler below is raised whatever the
                                         // retries end with, because the result of TryDoIt is not
                                         // used.
                                         return SvcData.IsNetworkAvailable == false;
                                     });
                    }

                    // Runs inside the lock, so worst case the caller is blocked for the one-second
                    // pause plus all the retry delays.
                    handler(this, new WlanConnectionStateChangedArgs(interfaceData, notificationData));
                }
            }
        }

        #endregion

        private WlanWatcherService()
        {
            _locker = new object();

            if(_watcher == null)
                _watcher = new WlanWatcher(FireWlanStateChanged);
        }

        void IWlanWatcherService.RegisterService()
        {
            _watcher.Register();
            // NetworkChange is a static event, so the service stays subscribed and reachable until
            // UnregisterService removes the handler.
            NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailability_Changed;
        }

        void IWlanWatcherService.UnregisterService()
        {
            _watcher.Unregister();
            NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailability_Changed;
        }

        /// <summary>
        /// Raised on a framework notification thread, which FireLanStateChanged then blocks for at
        /// least one second.
        /// </summary>
        private void OnNetworkAvailability_Changed(object sender, NetworkAvailabilityEventArgs args)
        {
            FireLanStateChanged(args);
        }
    }
}
