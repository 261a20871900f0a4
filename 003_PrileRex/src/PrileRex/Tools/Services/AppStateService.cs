/*
 * Tracks machine power and session state and reacts to VPN, WLAN and subscription changes.
 * RegisterService hooks system power and session events, starts a one-minute timer, and subscribes
 * to command, VPN and WLAN watcher events; UnregisterService undoes the same set. The timer checks
 * every tick whether the stored subscription has expired and, twice an hour, fetches the
 * subscription from the API server, rebuilding the default VPN entry when the profile hash
 * differs. Connection drops and network changes lead to automatic connect or reconnect, and both
 * are skipped while the machine is suspended. Critical errors and subscription expiry are raised
 * as events whose handlers run on the thread pool.
 */
namespace PrileRex.Tools.Services
{
    using Common.Entries;
    using Common.Models.ApiServer;
    using Common.Models.ApiServer.Results;
    using Common.Models.EventsArgs;
    using Common.Tools.Attributes;
    using Common.Tools.Extensions.System;
    using Common.Tools.Services;
    using Common.Tools.Services.Interfaces;
    using Common.Tools.Wel;
    using Common.Utility;
    using Microsoft.Win32;
    using ServicesCommunicator;
    using System;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using CSharpAnalytics;
    using static CSharpAnalytics.AutoMeasurement;
    using System.Linq;

    [VsService(typeof(IAppStateService), typeof(AppStateService))]
    public class AppStateService : IAppStateService
    {
        /// <summary>
        /// Created in RegisterService with a one-minute due time and period; disposed and cleared
        /// in UnregisterService or the finalizer.
        /// </summary>
        private Timer _subscribeChecker;

        /// <summary>
        /// Holds the reconnect task currently running, so ReconnectAutomatically can ignore new
        /// requests until it finishes.
        /// </summary>
        private Task _reconnectTask;

        /// <summary>
        /// Backing delegates for the two events, updated without locks through
        /// Interlocked.CompareExchange in the custom add and remove accessors.
        /// </summary>
        private EventHandler<GenericEventArgs<VsException>> _appCriticalIssue;
        private EventHandler<GenericEventArgs<Subscription>> _subscribeExpired;

        /// <summary>
        /// Set from system power and session events; IsMachineSuspend makes the subscription
        /// checks, ConnectAutomatically and the reconnect task return early.
        /// </summary>
        private bool _isMachineSuspend;
        private bool _isMachineLocked;
        private bool _isMachineInConnectedSuspendMode;

        private AppStateService()
        { }

        ~AppStateService()
        {
            if (_subscribeChecker != null)
            {
                // The empty using block disposes the timer when it leaves the block.
                using (_subscribeChecker)
                { }
                _subscribeChecker = null;
            }
        }

        /// <summary>
        /// Each access resolves the service again from the locator rather than caching it.
        /// </summary>
        private static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }

        private static IDataService Data { get { return VsServicesLocator.GetService<IDataService>(); } }

        private static IDataManagerService DataManager { get { return VsServicesLocator.GetService<IDataManagerService>(); } }

        /// <summary>
        /// Refreshes cached-credential default entries before any handler is attached, so later
        /// event handlers work on up-to-date entries.
        /// </summary>
        void IAppStateService.RegisterService()
        {
            CheckNoCachedCredentialsProfiles();

            SystemEvents.PowerModeChanged += OnSystem_PowerModeChanged;
            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;

            var duration = TimeSpan.FromMinutes(1);
            // The first tick comes one minute after registration, then once a minute; callbacks
            // run on thread-pool threads.
            _subscribeChecker = new Timer(OnPerformSubscribe_Check, null, duration, duration);

            VsServicesLocator.GetService<ICommandService>().OnSubscriptionChanged += OnSubscription_Changed;
            VsServicesLocator.GetService<IVpnWatcherService>().OnStateChanged += OnVpnState_Changed;
            VsServicesLocator.GetService<IWlanWatcherService>().OnWlanStateChanged += OnWlanState_Changed;

            // Connecting on startup happens only when automatic connect is enabled, a network is
            // available and it is reported as not secure; later WLAN changes repeat the same test.
            if (Settings.ConnectAutomatically && Data.IsNetworkAvailable)
            {
                if (!Data.IsNetworkSecure)
                {
                    // connect automatically if wlan not secured
                    // only once
                    ConnectAutomatically();
                }
            }
        }

        /// <summary>
        /// Detaches the same handlers RegisterService attached and disposes the timer, so no
        /// further checks run after this returns.
        /// </summary>
        void IAppStateService.UnregisterService()
        {
            SystemEvents.PowerModeChanged -= OnSystem_PowerModeChanged;
            SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;

            if (_subscribeChecker != null)
            {
                using (_subscribeChecker)
                { }
                _subscribeChecker = null;
            }

            VsServicesLocator.GetService<ICommandService>().OnSubscriptionChanged -= OnSubscription_Changed;
            VsServicesLocator.GetService<IVpnWatcherService>().OnStateChanged -= OnVpnState_Changed;
            VsServicesLocator.GetService<IWlanWatcherService>().OnWlanStateChanged -= OnWlanState_Changed;
        }

        public event EventHandler<GenericEventArgs<VsException>> OnAppCriticalIssue
        {
            // Lock-free subscribe: read the current delegate, build a combined one, and publish it
            // only if the field still holds what was read; if another thread changed it in
            // between, CompareExchange returns a different value and the loop retries.
            add
            {
                EventHandler<GenericEventArgs<VsException>> prev;
                EventHandler<GenericEventArgs<VsException>> curr;
                do
                {
                    prev = _appCriticalIssue;
                    curr = (EventHandler<GenericEventArgs<VsException>>)Delegate.Combine(prev, value);
                } while (Interlocked.CompareExchange(ref _appCriticalIssue, curr, prev) != prev);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the list unchanged.
            remove
            {
                EventHandler<GenericEventArgs<VsException>> prev;
                EventHandler<GenericEventArgs<VsException>> curr;
                do
                {
                    prev = _appCriticalIssue;
                    curr = (EventHandler<GenericEventArgs<VsException>>)Delegate.Remove(prev, value);
                } while (Interlocked.CompareExchange(ref _appCriticalIssue, curr, prev) != prev);
            }
        }

        private void FireAppCriticalIssue(VsException data)
        {
            // Copying the field into a local means the null check and the later call use the same
            // snapshot, even if a handler is removed meanwhile.
            var handler = _appCriticalIssue;
            if (handler == null)
            {
                return;
            }

            try
            {
                // Handlers run on a thread-pool thread, so the caller does not wait for them; the
                // try block only covers queuing the work item, not the handler calls.
                ThreadPool.QueueUserWorkItem((state) => handler(this, new GenericEventArgs<VsException>(data)));
            }
            catch (Exception ex)
            {
                VsLogger.Warning("AppStateService.FireAppCriticalIssue: {0}", ex);
            }
        }

        public event EventHandler<GenericEventArgs<Subscription>> OnSubscribeExpired
        {
            add
            {
                EventHandler<GenericEventArgs<Subscription>> prev;
                EventHandler<GenericEventArgs<Subscription>> curr;
                do
                {
                    prev = _subscribeExpired;
                    curr = (EventHandler<GenericEventArgs<Subscription>>)Delegate.Combine(prev, value);
                } while (Interlocked.CompareExchange(ref _subscribeExpired, curr, prev) != prev);
            }
            remove
            {
                EventHandler<GenericEventArgs<Subscription>> prev;
                EventHandler<GenericEventArgs<Subscription>> curr;
                do
                {
                    prev = _subscribeExpired;
                    curr = (EventHandler<GenericEventArgs<Subscription>>)Delegate.Remove(prev, value);
                } while (Interlocked.CompareExchange(ref _subscribeExpired, curr, prev) != prev);
            }
        }

        private void FireSubscribeExpired()
        {
            // Same pattern as FireAppCriticalIssue; the event arguments carry a
            // default-constructed Subscription.
            var handler = _subscribeExpired;
            if (handler == null)
            {
                return;
            }

            try
            {
                ThreadPool.QueueUserWorkItem((state) => handler(this, new GenericEventArgs<Subscription>()));
            }
            catch (Exception ex)
            {
                VsLogger.Warning( "AppStateService.FireSubscribeExpired {0}", ex);
            }
        }

        public bool IsMachineSuspend { get { return _isMachineSuspend; } private set { _isMachineSuspend = value; } }

        public bool IsMachineLocked { get { return _isMachineLocked; } private set { _isMachineLocked = value; } }

        /// <summary>
        /// Unlike the other two flags, this one has a public setter and is not set anywhere in this
        /// class.
        /// </summary>
        public bool IsMachineInConnectedSuspendMode { get { return _isMachineInConnectedSuspendMode; } set { _isMachineInConnectedSuspendMode = value; } }

        /// <summary>
        /// Logs every exception, but only a critical VsException found in the exception or its
        /// inner chain is recorded in statistics and raised as OnAppCriticalIssue.
        /// </summary>
        public void HandleException(Exception ex)
        {
            VsLogger.Error("Exception occurred:\r\n{0}", ex);

            var vex = ex.TryGetInner<VsException>();
            if (vex != null && vex.IsCritical)
            {
                VpnEntry entry = null;
                // The entry is looked up by id first, then by name; if neither identifies a valid
                // entry, a placeholder named "NA" with unknown strategy is passed to statistics so
                // the failure is still recorded.
                if (vex.EntryId != Guid.Empty)
                {
                    entry = Data.Entries.Get(vex.EntryId);
                }
                else if (vex.EntryName != null)
                {
                    entry = Data.Entries.Get(vex.EntryName);
                }

                if (entry.IsNotValid())
                {
                    entry = new VpnEntry
                    {
                        Name = "NA",
                        Address = "NA",
                        Strategy = Common.Entries.Enums.VpnStrategy.Unknown,
                    };
                }

                VsServicesLocator.GetService<IStatisticsService>().AddFail(vex, entry);
                FireAppCriticalIssue(vex);
            }
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // Logoff or lock marks the machine locked and logon or unlock clears it; any other
            // reason leaves the flag as it was.
            if (e.Reason.Equals(SessionSwitchReason.SessionLogoff) ||
                e.Reason.Equals(SessionSwitchReason.SessionLock))
            {
                IsMachineLocked = true;
            }

            if (e.Reason.Equals(SessionSwitchReason.SessionLogon) ||
                e.Reason.Equals(SessionSwitchReason.SessionUnlock))
            {
                IsMachineLocked = false;
            }
        }

        private void OnSystem_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Suspend sets the flag; Resume and StatusChange both clear it, so checks are
            // allowed again after any non-suspend notification.
            IsMachineSuspend = (e.Mode == PowerModes.Suspend);

            if ((e.Mode == PowerModes.Resume) &&
                     Settings.ReconnectAutomatically)
            {
                // Passing the last connected id as the disconnected id makes the comparison inside
                // ReconnectAutomatically match, so after resume it reconnects whenever that id is
                // not empty.
                ReconnectAutomatically(Settings.LastConnectedVpnProfileId);
            }
        }

        private void OnSubscription_Changed(object sender, GenericEventArgs<Common.Models.Command.VsCommand> e)
        {
            CheckSubscriptionChanges();
        }

        /// <summary>
        /// Timer callback, called about once a minute. Example: a tick at 14:30 or 15:00 UTC also
        /// checks subscription changes, while a tick at 14:31 checks only expiration.
        /// </summary>
        private void OnPerformSubscribe_Check(object state)
        {
            CheckSubscriptionExpiration();

            // check subscription changes every half hour
            if ((DateTime.UtcNow.Minute % 30) == 0)
            {
                CheckSubscriptionChanges();
            }
        }

        /// <summary>
        /// Any WLAN state change with a network available may trigger both a reconnect of the last
        /// profile and, on an unsecured network, an automatic connect; ConnectAutomatically returns
        /// early if something is already connected or connecting.
        /// </summary>
        private void OnWlanState_Changed(object sender, WlanConnectionStateChangedArgs args)
        {
            if (Data.IsNetworkAvailable)
            {
                if (Settings.ReconnectAutomatically)
                {
                    ReconnectAutomatically(Settings.LastConnectedVpnProfileId);
                }

                if(Settings.ConnectAutomatically && !Data.IsNetworkSecure)
                {
                    ConnectAutomatically();
                }
            }
        }

        private void OnVpnState_Changed(object sender, VpnConnectionStateChangedArgs args)
        {
            // Entries are reset first so later reads see the state after this change.
            Data.ResetEntries();

            if (Data.IsNetworkAvailable)
            {
                // With network available, a disconnect of a known entry is treated as a dropped
                // connection and reconnected using that entry's id.
                if (Settings.ReconnectAutomatically &&
                     args.State == Common.Entries.Enums.VpnState.Disconnected && args.Entry != null)
                {
                    ReconnectAutomatically(args.Entry.Id);
                }
            }
            else
            {
                // Without network, a disconnect is only reported to analytics: connection length
                // in whole seconds as custom metric 1, server address and protocol when the entry
                // is known, and reason NETWORK.
                if (args.State == Common.Entries.Enums.VpnState.Disconnected)
                {
                    Analytics.PingAllHosts();

                    // Track VPN connection dropped
                    if (args.Entry != null)
                    {
                        var durationSec = (long)args.Entry.ConnectionDuration.TotalSeconds;
                        Client.SetCustomMetric(1, durationSec);
                        Client.SetCustomDimension(Analytics.CustomDimensions.VPN_SERVER_CODE, args.Entry.Address);
                        Client.SetCustomDimension(Analytics.CustomDimensions.CONNECTION_PROTOCOL, args.Entry.Strategy.ToString());
                    }

                    Client.SetCustomDimension(Analytics.CustomDimensions.EVENT_REASON, "NETWORK");
                    Client.SetCustomDimension(Analytics.CustomDimensions.LANGUAGE, Analytics.GetLocale());
                    Client.TrackEvent(
                        "CONNECT_DROPPED",
                        "connection"
                    );
                }
            }
        }

        /// <summary>
        ///     Performs subscription expiration
        /// </summary>
        private void CheckSubscriptionExpiration()
        {
            // prevent any actions when machine suspend
            if (IsMachineSuspend)
            {
                return;
            }

            // prevent any actions if user doesn't have continue session
            if (!Data.HasSubscribe)
            {
                return;
            }

            // Reached only when the machine is awake and a subscription is stored.
            var subscription = Data.GetSubscribe();
            if (!subscription.IsExpired())
            {
                return;
            }

            VsLogger.Information("Subscription expired. All defined entries will be removed.");

            // remove all entries already defined
            DataManager.DeleteDefaultEntries();
            Settings.DefineDefaultVpn(Guid.Empty);
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.IsNew = false;
            Settings.Save();

            // Raised after Save, so handlers see the cleared settings.
            FireSubscribeExpired();
        }

        /// <summary>
        ///     Performs subscription changes
        /// </summary>
        private void CheckSubscriptionChanges()
        {
            // prevent any actions when machine suspend
            if (IsMachineSuspend)
            {
                return;
            }

            // prevent any actions if user doesn't have continue session
            if (!Settings.HasSession)
            {
                return;
            }

            if (!Data.IsNetworkAvailable)
            {
                return;
            }

            Response<Subscription> response;

            try
            {
                // Only a WebException is caught here; other exceptions from the API call propagate
                // to the caller, which is the timer callback or the command event handler.
                response = VsServicesLocator.GetService<IVpnApiServer>().Subscription(Settings.AccSessionId);
            }
            catch (WebException wex)
            {
                VsLogger.Error(
                    "Check subscription flailed:\r\nUser: {0}\r\nException: {1}",
                    Settings.AccLogin,
                    wex
                );
                return;
            }

            // check is user new or later subscribe
            if (response.Data == null)
            {
                Settings.IsNew = true;
                Settings.Save();
            }

            if (response.IsNotValid())
            {
                VsLogger.Error(
                    "Check subscription error:\r\nUser: {0}\r\nError: {1}",
                    Settings.AccLogin,
                    response.Error
                );
                return;
            }

            if (response.Data.IsNotValid() ||
               response.Data.IsExpired())
            {
                // Expiration must be handled by another thread
                return;
            }

            // check hash stored versus new profile
            var responseDataHash = response.Data.GetHash();
            // Equal hashes mean the stored profile already matches the server's, so entries are
            // not recreated. Example: two half-hour checks returning the same subscription only
            // rebuild on the first.
            if (Settings.DefaultProfileHash == responseDataHash)
            {
                // nothing to do
                return;
            }

            var profile = response.Data.GetProfile();
            if (profile == null)
            {
                VsLogger.Error("Invalid profile value.");
                return;
            }

            // Save selected entry, before reset it
            VpnEntry activeEntry = null;

            // The currently connected entry is captured before the default entries are deleted:
            // the defined entry is kept when valid and connected, otherwise the first connected
            // defined entry is used.
            Data.ResetEntries();
            if (Data.DefinedEntries.HasConnected())
            {
                activeEntry = Data.DefinedEntry;
                if (activeEntry.IsNotValid() || activeEntry.IsNotConnected())
                {
                    activeEntry = Data.DefinedEntries.GetConnected().First();
                }
            }

            // create/update defined entries
            DataManager.DeleteDefaultEntries();
            Settings.DefineDefaultVpn(Guid.Empty);

            Settings.DefaultProfile = VsSerializer.ToJsonEncrypt(response.Data);
            Settings.DefaultProfileHash = response.Data.GetHash();
            Settings.Save();

            VpnServer vpnServerData = null;
            if (activeEntry != null)
            {
                // Chooses the server from the new profile whose address matches the active entry's
                // address, ignoring case, so a connected user stays on the same server; otherwise
                // the optimal server is used.
                vpnServerData = profile.Servers
                    .FirstOrDefault(item => String.Equals(item.Address, activeEntry.Address, StringComparison.InvariantCultureIgnoreCase));
            }

            // On success activeEntry is replaced by the newly created entry, whose id becomes the
            // default VPN.
            if (!DataManager.TryCreateEntry(vpnServerData ?? Data.OptimalServer, out activeEntry))
            {
                return;
            }

            Settings.DefineDefaultVpn(activeEntry.Id);
            Settings.Save();

            // perform reconnect if need
            // if required, suspended and sleep mode
            // do not block thread, because:
            // if required, windows (or network) destroy opened sockets on sleep, resume mode
            // timeout exception will occurred
            DataManager.TryConnectEntry(activeEntry.Id, false, 0, 1000);
        }

        /// <summary>
        ///     Create the entries for stored profiles when: user logon is empry (not authorized) and user no connected.
        /// </summary>
        private void CheckNoCachedCredentialsProfiles()
        {
            // Called first during registration, before event handlers and the timer are set up.
            DataManager.UpdateDefaultEntriesCacheCredentials();
        }

        /// <summary>
        ///     Tryies perform automatic connecting when the system started or resumed from suspend.
        /// </summary>
        private void ConnectAutomatically()
        {
            // prevent any actions when machine suspend
            if (IsMachineSuspend)
            {
                return;
            }

            // Skips when any entry is already connected or a connection is in progress, so
            // repeated WLAN events do not start parallel connects.
            if (Data.Entries.HasConnected() ||
                DataManager.ProcessingEntries.HasConnecting)
            {
                VsLogger.Debug("AppStateService.ConnectAutomatically - VPN profile(s) already connected.");
                return;
            }

            // Get selected entry
            Data.ResetEntries();
            // Reset is done before reading so the selected entry reflects current state.
            var selectedEntry = Data.SelectedEntry;
            if (selectedEntry.IsNotValid())
            {
                // A default entry is created only when custom VPN use is off; a creation failure
                // goes through HandleException and the selected entry is read again anyway.
                if (!Settings.UseCustomVpn)
                {
                    // Create default Vpn Profile
                    try
                    {
                        DataManager.CreateDefaultEntryIfNeeded();
                    }
                    catch (VsException vex)
                    {
                        HandleException(vex);
                    }

                    selectedEntry = Data.SelectedEntry;
                }

                // If customer not have valid Vpn Profile selected return
                if (selectedEntry.IsNotValid())
                {
                    VsLogger.Warning("ConnectAutomatically - Default VPN profile not configured.");
                    return;
                }
            }

            // The entry id is passed as the work-item state and cast back to Guid, so the connect
            // runs off the calling thread.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    DataManager.TryConnectEntry((Guid)state, true, 10000, 1000);
                }
                catch (VsException vex)
                {
                    HandleException(vex);
                }
            }, selectedEntry.Id);
        }

        /// <summary>
        ///     Tryies perform automatic connecting one time, when the dropped vpn connection is restored.
        /// </summary>
        private void ReconnectAutomatically(Guid disconnectedEntryId)
        {
            // Under the shared lock, a new task is started only when none exists or the previous
            // one has finished; calls made while a reconnect runs are dropped.
            lock (_lockerObj)
            {
                if (_reconnectTask == null || _reconnectTask.IsCompleted || _reconnectTask.IsCanceled || _reconnectTask.IsFaulted)
                {
                    _reconnectTask = new Task(() =>
                    {
                        // prevent any actions when machine suspend
                        if (IsMachineSuspend)
                        {
                            return;
                        }

                        if (VsLogger.IsDebugEnabled)
                        {
                            var debugMessage = @"AppStateService.ReconnectAutomatically: 
	Last Connected Entry: {0}
	Disconnected Entry: {1}";
                            VsLogger.Debug(debugMessage, Data.GetCachedEntry(Settings.LastConnectedVpnProfileId), Data.GetCachedEntry(disconnectedEntryId));
                        }

                        // Compare selected (last dropped connection) VPN profile with disconnected VPN profile
                        if ((Settings.LastConnectedVpnProfileId == Guid.Empty) ||
                            (Settings.LastConnectedVpnProfileId != disconnectedEntryId))
                        {
                            return;
                        }

                        // Get new copy of selected entry
                        Data.ResetEntries();
                        var entry = Data.Entries.Get(Settings.LastConnectedVpnProfileId);
                        if (entry.IsValid())
                        {
                            // Try connect to last connected vpn profile only once.
                            var helper = new RetryHelper(3, -1);
                            // The delegate returns false when TryConnectEntry completes and true
                            // when it throws a VsException; the third argument grows with the
                            // attempt number, 10000 on attempt 1 and 30000 on attempt 3.
                            helper.TryDoIt((int attempt) =>
                            {
                                if (VsLogger.IsDebugEnabled)
                                {
                                    VsLogger.Debug("AppStateService.ReconnectAutomatically: Begin reconnect dropped VPN profile. \r\n\tEntry: {0} \r\n\tAttempt: {1}", entry, attempt);
                                }

                                try
                                {
                                    DataManager.TryConnectEntry(entry.Id, true, attempt*10000, 0);

                                    return false;
                                }
                                catch (VsException vex)
                                {
                                    // if limit attempts count reached call Fail
                                    if (attempt == helper.NumberOfAttempts)
                                    {
                                        this.HandleException(vex);
                                    }
                                    else
                                    {
                                        VsLogger.Warning("ReconnectAutomatically: Reconnect dropped VPN profile failed.\r\n\tEntry: {0} \r\n\tAttempt: {1}\r\n{2}", entry, attempt, vex);
                                    }

                                    return true;
                                }
                            });
                        }
                    });
                    // Start schedules the task on the default task scheduler, so the caller
                    // returns without waiting for the reconnect.
                    _reconnectTask.Start();
                }
            }

            return;
        }

        /// <summary>
        /// Static, so all instances share one lock for reconnect task creation.
        /// </summary>
        public static Object _lockerObj = new Object();
    }
}
