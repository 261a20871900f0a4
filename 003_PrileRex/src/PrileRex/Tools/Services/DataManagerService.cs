/*
 * Manages the VPN entries this application owns. It creates the default entry for the optimal
 * server and deletes the entries it has defined. It also connects and disconnects entries and
 * pushes strategy or credential changes to its defined entries. Delete, connect, disconnect and
 * update steps lock the entry id in ProcessingEntries and always unlock it in a finally block, and
 * changes end with Data.ResetEntries so the data service reloads its entry list. Settings keeps
 * the ids this application defined and its default entry. VsException is rethrown, while other
 * exceptions are logged and turn into a false result.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Linq;

using static CSharpAnalytics.AutoMeasurement;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.ProcessingEntries;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;

namespace PrileRex.Tools.Services
{
    /// <summary>
    /// The constructor is private, so other code cannot create this service with new; the VsService
    /// attribute pairs it with IDataManagerService.
    /// </summary>
    [VsService(typeof(IDataManagerService), typeof(DataManagerService))]
    public class DataManagerService : IDataManagerService
    {
        #region Properties

        /// <summary>
        /// Cached service references, filled on first use by the Data and Settings properties.
        /// </summary>
        private IDataService _svcData;
        private ISettingsService _svcSettings;

        #region Common

        /// <summary>
        /// Resolved from the service locator on first access and then cached; if the locator
        /// returns null, the lookup is repeated on the next access because ?? only caches non-null
        /// values.
        /// </summary>
        private IDataService Data
        {
            get { return _svcData ?? (_svcData = VsServicesLocator.GetService<IDataService>()); }
        }

        private ISettingsService Settings
        {
            get { return _svcSettings ?? (_svcSettings = VsServicesLocator.GetService<ISettingsService>()); }
        }

        #endregion Common

        #endregion Properties

        #region Constructors

        /// <summary>
        /// ProcessingEntries holds the per-entry locks that the delete, connect, disconnect and
        /// update methods take around their work.
        /// </summary>
        private DataManagerService()
        {
            ProcessingEntries = new ProcessingEntries();
        }

        #endregion Constructors

        #region IDataManagerService

        /// <summary>
        /// Registration makes sure the default entry exists; whether creation succeeded is ignored
        /// here and only logged inside TryCreateEntry.
        /// </summary>
        void IDataManagerService.RegisterService()
        {
            CreateDefaultEntryIfNeeded();
        }

        void IDataManagerService.UnregisterService()
        {
        }

        #endregion IDataManagerService

        #region Events

        #region OnBeginWorkAction

        public event EventHandler<WorkActionEventArgs> OnBeginWorkAction;
        
        /// <summary>
        /// The delegate is copied to a local so an unsubscribe between the null check and the call
        /// cannot leave a null handler. Handlers run on a thread pool thread, so the caller never
        /// waits for them, and their exceptions are logged as warnings instead of escaping on the
        /// pool thread.
        /// </summary>
        private void FireBeginWorkAction(WorkActionType actionType, Guid entryId)
        {
            var handler = OnBeginWorkAction;
            if (handler == null) return;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    handler(this, new WorkActionEventArgs(actionType, entryId));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("DataManagerService.FireBeginWorkAction: {0}", ex);
                }
            });
        }

        #endregion OnBeginWorkAction

        #region OnEndWorkAction

        public event EventHandler<WorkActionEventArgs> OnEndWorkAction;

        /// <summary>
        /// Queued the same way as the begin event; because both are separate pool work items, a
        /// handler cannot rely on the begin event having finished before the end event runs.
        /// </summary>
        private void FireEndWorkAction(WorkActionType actionType, Guid entryId)
        {
            var handler = OnEndWorkAction;
            if (handler == null) return;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    handler(this, new WorkActionEventArgs(actionType, entryId));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("DataManagerService.FireEndWorkAction: {0}", ex);
                }
            });
        }

        #endregion OnEndWorkAction

        #endregion Events

        #region Public base methods

        #region ProcessingEntries

        /// <summary>
        /// Set once in the constructor and exposed so callers can see which entries are being
        /// worked on.
        /// </summary>
        public ProcessingEntries ProcessingEntries { get; private set; }

        #endregion ProcessingEntries

        #endregion Public base methods

        #region Public data methods

        #region Public data set methods

        #region DefaultEntriesCRUD

        /// <summary>
        /// If Data.OptimalServer is null, TryCreateEntry logs a warning and returns false, so
        /// nothing is created.
        /// </summary>
        public void CreateDefaultEntryIfNeeded()
        {
            VpnEntry entry;
            TryCreateEntry(Data.OptimalServer, out entry);
        }

        /// <summary>
        /// Deletes every entry id recorded in settings, one at a time, each under its own lock. The
        /// final reset only runs when at least one id was defined; with an empty list nothing is
        /// touched.
        /// </summary>
        public void DeleteDefaultEntries()
        {
            // Clear all VPN entries
            Guid[] definedVpnIds = Settings.GetDefinedVpnIds();
            if (definedVpnIds.Length > 0)
            {
                foreach (Guid entryId in definedVpnIds)
                {
                    TryDeleteEntry(entryId);
                }
                Data.ResetEntries();
            }
        }

        #endregion DefaultEntriesCRUD

        #region EntryCRUD

        /// <summary>
        /// Returns true when a usable entry for the server exists afterwards. Null server or
        /// missing subscription gives false. An entry with the same name that this application
        /// defined is reused. An entry with that name that it did not define is deleted and
        /// recreated. Otherwise a new entry is created and recorded in settings.
        /// </summary>
        public bool TryCreateEntry(VpnServer server, out VpnEntry entry)
        {
            entry = null;

            if (server == null)
            {
                VsLogger.Warning("Creating new VPN profile skipped. Invalid VPN server information.");
                return false;
            }

            // Formatted with the invariant culture so the name, which is also the lookup key
            // below, does not depend on the user's locale.
            var entryName = string.Format(CultureInfo.InvariantCulture, Strings.DefinedVpnNameTpl, server.GetDisplayRegionName());

            try
            {
                if (!Data.HasSubscribe)
                {
                    VsLogger.Warning("Creating new VPN profile - \"{0}\" skipped. Invalid subscribe data.", entryName);
                    return false;
                }

                entry = Data.Entries.Get(entryName);
                if (entry.IsValid())
                {
                    if (Settings.IsDefinedVpn(entry.Id))
                    {
                        // This application has access to entry
                        VsLogger.Information("Creating new VPN profile - \"{0}\" skipped. Already created.", entryName);
                        // When there is no valid default entry, the reused entry becomes the
                        // default and settings are saved.
                        if (Data.DefinedEntry.IsNotValid())
                        {
                            // This entry is only available VPN entry
                            Settings.DefineDefaultVpn(entry.Id);
                            Settings.Save();
                        }
                        return true;
                    }
                    else
                    {
                        // This application has no access to existed entry
                        TryDeleteEntry(entry.Id);
                    }
                }

                // Reached when no entry has this name, or after the foreign entry with this name
                // was deleted, so the new entry can take the name.
                VsLogger.Debug("Begin creating new VPN profile - \"{0}\".", entryName);

                // The subscription profile supplies the credentials, and the settings' native
                // strategy is used for both the entry strategy and its device.
                Profile profile = Data.GetSubscribeProfile();
                entry = new VpnEntry
                {
                    Name = entryName,
                    Address = server.Address,
                    Strategy = Settings.DefaultVpnStrategyNative,
                    Device = new VpnDevice(Settings.DefaultVpnStrategyNative),
                    Credential = new VpnCredential
                    {
                        UserName = profile.Login,
                        Password = profile.Password,
                        SharedSecret = profile.SharedSecret,
                    },
                };

                // The entry list is reset before DefinedEntry is checked, so the check sees the
                // list reloaded after this entry was created.
                entry.Create();
                entry.Load();
                Data.ResetEntries();
                Settings.AddDefinedVpn(entry.Id);
                // The first entry created while no valid default exists becomes the default.
                if (Data.DefinedEntry.IsNotValid())
                {
                    // This entry is only available VPN entry
                    Settings.DefineDefaultVpn(entry.Id);
                }

                // One save persists both the added defined id and any new default.
                Settings.Save();
                VsLogger.Debug("VPN profile - \"{0}\"  created.", entry);
                return true;
            }
            catch (Exception ex)
            {
                // VsException propagates to the caller; any other failure is logged and the method
                // falls through to return false.
                if (ex is VsException)
                    throw;
                VsLogger.Error("Create VPN profile failed: \r\n{0}", ex);
            }
            return false;
        }

        /// <summary>
        /// The id stays locked for the whole delete and is unlocked in finally, also on the early
        /// return for an unknown id. A connected entry is first disconnected, waiting 1000 ms after
        /// hang-up, while this lock is still held.
        /// </summary>
        public bool TryDeleteEntry(Guid entryId)
        {
            VpnEntry entry = null;
            try
            {
                ProcessingEntries.Lock(entryId, ProcessingEntryType.DeleteProfile);
                entry = Data.Entries.Get(entryId);
                if (entry.IsNotValid())
                {
                    VsLogger.Information("Can't find VPN profile \"{0}\".", entryId);
                    return false;
                }

                VsLogger.Information("VPN profile - \"{0}\" will be removed.", entry);
                if (entry.IsConnected())
                {
                    TryDisconnectEntry(entryId, 1000);
                }

                entry.Delete();
                // Pauses 200 ms between deleting the entry and reloading the entry list.
                Thread.Sleep(200);
                Data.ResetEntries();

                VsLogger.Information("VPN profile - \"{0}\" removed successfully.", entry);
                return true;
            }
            catch (Exception ex)
            {
                if (ex is VsException)
                    throw;
                VsLogger.Error("Delete VPN profile \"{0}\" failed. \r\n{1}", entry, ex);
            }
            finally
            {
                ProcessingEntries.Unlock(entryId);
            }
            return false;
        }

        #endregion EntryCRUD

        #region EntryActions

        /// <summary>
        /// The begin event fires before the lock is taken, and the end event always fires in
        /// finally with Connected as its type, even when the method returns false. False is
        /// returned when the network is down, the id is unknown, the entry is already connected or
        /// dialing fails. sleepBefore and sleepAfter are milliseconds that block the calling
        /// thread; zero or less skips the wait.
        /// </summary>
        public bool TryConnectEntry(Guid entryId, bool reconnect, int sleepBefore = 0, int sleepAfter = 1000)
        {
            VpnEntry entry = null;
            try
            {
                FireBeginWorkAction(WorkActionType.Connecting, entryId);

                ProcessingEntries.Lock(entryId, ProcessingEntryType.ConnectEntry);

                if (!Data.IsNetworkAvailable)
                {
                    VsLogger.Information("Can't connect VPN profile \"{0}\" network is not available.", entryId);
                    return false;
                }

                entry = Data.Entries.Get(entryId);
                if (entry.IsNotValid())
                {
                    VsLogger.Information("Can't find VPN profile \"{0}\".", entryId);
                    return false;   // Can't find VPN entry
                }

                if (entry.IsConnected())
                {
                    VsLogger.Debug("DataManagerService.TryConnectEntry: VPN profile - \"{0}\" already connected.", entry);
                    return false;   // VPN already connected
                }

                if (sleepBefore > 0)
                {
                    Thread.Sleep(sleepBefore);
                }

                VsLogger.Debug("DataManagerService.TryConnectEntry: Begin dial VPN profile - \"{0}\"", entry);
                // Analytics dimensions are set before each tracked event; the reconnect flag is
                // reported as RECONNECT when true and as MANUAL otherwise.
                Client.SetCustomDimension(Analytics.CustomDimensions.VPN_SERVER_CODE, entry.Address);
                Client.SetCustomDimension(Analytics.CustomDimensions.CONNECTION_PROTOCOL, entry.Strategy.ToString());
                Client.SetCustomDimension(Analytics.CustomDimensions.EVENT_REASON, reconnect ? "RECONNECT" : "MANUAL");
                Client.SetCustomDimension(Analytics.CustomDimensions.LANGUAGE, Analytics.GetLocale());
                Client.SetCustomDimension(Analytics.CustomDimensions.PARAM_VPN_SERVER_IP, Analytics.GetExternalIp());
                Client.TrackEvent("CONNECT_STARTED", "connection");

                entry.Dial();

                VsLogger.Debug("DataManagerService.TryConnectEntry: End dial VPN profile - \"{0}\". Status - Connected Successfully.", entry);
                Client.SetCustomDimension(Analytics.CustomDimensions.VPN_SERVER_CODE, entry.Address);
                Client.SetCustomDimension(Analytics.CustomDimensions.CONNECTION_PROTOCOL, entry.Strategy.ToString());
                Client.SetCustomDimension(Analytics.CustomDimensions.EVENT_REASON, reconnect ? "RECONNECT" : "MANUAL");
                Client.SetCustomDimension(Analytics.CustomDimensions.LANGUAGE, Analytics.GetLocale());
                Client.SetCustomDimension(Analytics.CustomDimensions.PARAM_VPN_SERVER_IP, Analytics.GetExternalIp());
                Client.TrackEvent("CONNECT_SUCCEEDED", "connection");

                if (sleepAfter > 0)
                {
                    Thread.Sleep(sleepAfter);
                }

                // The last connected id is only recorded after a successful dial;
                // TryDisconnectEntry clears it. BeginConnect here is paired with EndConnect in
                // TryDisconnectEntry.
                Settings.LastConnectedVpnProfileId = entryId;
                VsServicesLocator.GetService<IStatisticsService>().BeginConnect(entry);
                return true;
            }
            catch (Exception ex)
            {
                if (ex is VsException)
                    throw;

                // entry is still null when the failure happens before or during the lookup, so the
                // server and protocol dimensions are set only when it exists; the reason is always
                // reported as UNKNOWN.
                if(entry != null)
                {
                    Client.SetCustomDimension(Analytics.CustomDimensions.VPN_SERVER_CODE, entry.Address);
                    Client.SetCustomDimension(Analytics.CustomDimensions.CONNECTION_PROTOCOL, entry.Strategy.ToString());
                }
                Client.SetCustomDimension(Analytics.CustomDimensions.EVENT_REASON, "UNKNOWN");
                Client.SetCustomDimension(Analytics.CustomDimensions.LANGUAGE, Analytics.GetLocale());
                Client.SetCustomDimension(Analytics.CustomDimensions.PARAM_VPN_SERVER_IP, Analytics.GetExternalIp());
                Client.TrackEvent("CONNECT_FAILED", "connection");
                VsLogger.Error("Dial VPN profile \"{0}\" failed. \r\n{1}", entry, ex);
            }
            finally
            {
                ProcessingEntries.Unlock(entryId);
                FireEndWorkAction(WorkActionType.Connected, entryId);
            }
            return false;
        }

        /// <summary>
        /// The last connected id is cleared first, before the lock is taken, so it is reset even
        /// when the entry is unknown, already disconnected or hang-up fails. The end event always
        /// fires with Disconnected as its type. A successful hang-up returns true after waiting
        /// sleepAfter milliseconds.
        /// </summary>
        public bool TryDisconnectEntry(Guid entryId, int sleepAfter = 1000)
        {
            VpnEntry entry = null;

            try
            {
                FireBeginWorkAction(WorkActionType.Disconnecting, entryId);
                Settings.LastConnectedVpnProfileId = Guid.Empty;

                ProcessingEntries.Lock(entryId, ProcessingEntryType.DisconnectEntry);

                entry = Data.Entries.Get(entryId);
                if (entry.IsNotValid())
                {
                    VsLogger.Information("Can not find VPN profile \"{0}\".", entryId);
                    return false; // Can't find VPN entry
                }

                if (entry.IsNotConnected())
                {
                    VsLogger.Debug("DataManagerService.TryDisconnectEntry: VPN profile - \"{0}\" already disconnected.", entry);
                    return false; // VPN already disconnected
                }

                VsLogger.Debug("DataManagerService.TryDisconnectEntry: Begin disconnect VPN profile - \"{0}\"", entry);
                entry.HangUp();
                if (sleepAfter > 0)
                {
                    Thread.Sleep(sleepAfter);
                }

                VsServicesLocator.GetService<IStatisticsService>().EndConnect(entry);

                VsLogger.Debug("DataManagerService.TryDisconnectEntry: VPN profile - \"{0}\" disconnected successfully.", entry);

                // The duration is cut to whole seconds, so 90.7 seconds is reported as 90, and it
                // is sent as a custom metric with the CONNECT_FINISHED event.
                var durationSec = (long)entry.ConnectionDuration.TotalSeconds;
                Client.SetCustomMetric(1, durationSec);
                Client.SetCustomDimension(Analytics.CustomDimensions.VPN_SERVER_CODE, entry.Address);
                Client.SetCustomDimension(Analytics.CustomDimensions.CONNECTION_PROTOCOL, entry.Strategy.ToString());
                Client.SetCustomDimension(Analytics.CustomDimensions.EVENT_REASON, "MANUAL");
                Client.SetCustomDimension(Analytics.CustomDimensions.LANGUAGE, Analytics.GetLocale());
                Client.SetCustomDimension(Analytics.CustomDimensions.PARAM_VPN_SERVER_IP, Analytics.GetExternalIp());
                Client.TrackEvent("CONNECT_FINISHED", "connection");

                return true;
            }
            catch (Exception ex)
            {
                if (ex is VsException)
                    throw;
                VsLogger.Error("HangUp VPN profile \"{0}\" failed. \r\n{1}", entry, ex);
            }
            finally
            {
                ProcessingEntries.Unlock(entryId);
                FireEndWorkAction(WorkActionType.Disconnected, entryId);
            }
            return false;
        }

        #endregion EntryActions

        #region ChildObject

        /// <summary>
        /// Only defined entries whose strategy differs from the requested one are changed; with
        /// none, the entry list is not reset. Each entry is locked on its own, a failure on one is
        /// logged and the loop goes on, and the list is reset once at the end unless a VsException
        /// escapes.
        /// </summary>
        public void UpdateDefaultEntriesStrategy(VpnStrategy strategy)
        {
            VpnEntry[] vpnEntries = Data.DefinedEntries.Where(item => item.Strategy != strategy).ToArray();
            if (vpnEntries.Length == 0)
            {
                return;
            }

            foreach (VpnEntry entry in vpnEntries)
            {
                try
                {
                    ProcessingEntries.Lock(entry.Id, ProcessingEntryType.UpdateEntryConfiguration);
                    entry.UpdateStrategy(strategy);
                }
                catch (Exception ex)
                {
                    if (ex is VsException)
                        throw;
                    VsLogger.Error("Update VPN profile strategy failed: \r\n\tStrategy: {0}\r\n\tError: {1}", strategy, ex);
                }
                finally
                {
                    ProcessingEntries.Unlock(entry.Id);
                }
            }
            Data.ResetEntries();
        }

        /// <summary>
        /// Only defined entries with credential caching turned off are changed. If there are none,
        /// or there is no subscription profile, the method returns without changing or resetting
        /// anything.
        /// </summary>
        public void UpdateDefaultEntriesCacheCredentials()
        {
            VpnEntry[] vpnEntries = Data.DefinedEntries.Where(item => !item.OptionCacheCredentials).ToArray();
            if (vpnEntries.Length == 0)
            {
                return;
            }


            Profile profile = Data.GetSubscribeProfile();
            if (profile == null)
            {
                return;
            }

            foreach (VpnEntry entry in vpnEntries)
            {
                try
                {
                    ProcessingEntries.Lock(entry.Id, ProcessingEntryType.UpdateEntryConfiguration);
                    // A fresh credential is built from the current subscription profile before the
                    // cached credentials are updated, so each entry gets the profile's login,
                    // password and shared secret.
                    entry.Credential = new VpnCredential
                    {
                        UserName = profile.Login,
                        Password = profile.Password,
                        SharedSecret = profile.SharedSecret,
                    };
                    entry.UpdateCacheCredentials();
                }
                catch (Exception ex)
                {
                    if (ex is VsException)
                        throw;
                    VsLogger.Error("Update VPN profile cache credentials failed: \r\n\tError: {0}", ex);
                }
                finally
                {
                    ProcessingEntries.Unlock(entry.Id);
                }
            }
            Data.ResetEntries();
        }

        #endregion ChildObject

        #endregion Public data set methods

        #endregion Public data methods
    }
}
