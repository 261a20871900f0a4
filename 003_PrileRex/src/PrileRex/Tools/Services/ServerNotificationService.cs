/*
 * Polls a server every ten seconds for new notification messages and a profile hash, and every
 * three hours asks Analytics to ping all hosts. Both timer callbacks return early while the
 * machine is suspended, no session exists, or the network is unavailable. CheckNewMessages stores
 * the first returned message's Id as LastMessageId in the application settings, so the next poll
 * starts from it, then raises OnServerNotification on a thread-pool thread. When the server's
 * profile hash differs from the stored one, ResetSubscriptionData reloads the subscription into
 * ISettingsService. Only when it returns true is the new hash saved and OnResetProfile raised.
 */
using System;
using System.Linq;
using System.Net;
using Microsoft.Win32;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Properties;
using PrileRex.ServicesCommunicator;
using System.Timers;

namespace PrileRex.Tools.Services
{    
    [VsService(typeof(IServerNotificationsService), typeof(ServerNotificationService))]
    internal class ServerNotificationService : IServerNotificationsService
    {
        private Timer _timer;
        private Timer _timerForPing;
        /// <summary>
        /// Set on every PowerModeChanged event and true only for PowerModes.Suspend, so a Resume or
        /// StatusChange event clears it again.
        /// </summary>
        private bool IsMachineSuspend { get; set; }

        /// <summary>
        /// System.Timers.Timer raises Elapsed only after a full interval has passed, so the first
        /// poll runs ten seconds after construction. AutoReset defaults to true, so both timers
        /// keep repeating on thread-pool threads.
        /// </summary>
        private ServerNotificationService()
        {
            SystemEvents.PowerModeChanged += OnSystem_PowerModeChanged;

            _timer = new Timer(10 * 1000);
            _timer.Elapsed += CheckNewMessages;
            _timer.Start();
            
            _timerForPing = new Timer(3 * 60 * 60 * 1000);
            _timerForPing.Elapsed += PingAllHostsTimerCallback;
            _timerForPing.Start();
        }

        void PingAllHostsTimerCallback(object sender, ElapsedEventArgs e)
        {
            if (IsMachineSuspend || !Settings.HasSession || !Data.IsNetworkAvailable)
                return;

            Analytics.PingAllHosts();
        }

        /// <summary>
        /// Removes the static SystemEvents subscription and disposes both timers.
        /// </summary>
        ~ServerNotificationService()
        {
            SystemEvents.PowerModeChanged -= OnSystem_PowerModeChanged;

            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            if (_timerForPing != null)
            {
                _timerForPing.Dispose();
                _timerForPing = null;
            }
        }

        private void OnSystem_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            IsMachineSuspend = e.Mode == PowerModes.Suspend;
        }

        /// <summary>
        /// These three properties resolve their services from the locator on every access and do
        /// not cache them.
        /// </summary>
        static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }
        static IDataService Data { get { return VsServicesLocator.GetService<IDataService>(); } }
        static IDataManagerService DataManager { get { return VsServicesLocator.GetService<IDataManagerService>(); } }

        #region Server Notifications

        public event EventHandler<GenericEventArgs<MessageData>> OnServerNotification;

        private void FireServerNotification(MessageData notification)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot null it. Handler exceptions on the pool thread are logged here,
            // since an unhandled exception there would end the process.
            var handler = OnServerNotification;
            if (handler == null) return;
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    handler(this, new GenericEventArgs<MessageData>(notification));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("ServerNotificationService.FireServerNotificationIssue: {0}", ex);
                }
            });
        }

        #endregion

        #region On Reset Profile

        public event EventHandler OnResetProfile;

        /// <summary>
        /// Handlers receive null as the event args, so they must not read them.
        /// </summary>
        private void FireResetProfile()
        {
            var handler = OnResetProfile;
            if (handler == null) return;
            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(state => handler(this, null));
            }
            catch (Exception ex)
            {
                VsLogger.Warning("ServerNotificationService.FireServerNotificationIssue: {0}", ex);
            }
        }
        #endregion

        private void CheckNewMessages(object sender, ElapsedEventArgs e)
        {
            if (IsMachineSuspend || !Settings.HasSession || !Data.IsNetworkAvailable)
                return;

            // Read before the request so the comparison below uses the hash stored at the start of
            // this poll.
            var hashBeforeCall = PrileRex.Properties.Settings.Default.ProfileHash;
            var lastMessageId = PrileRex.Properties.Settings.Default.LastMessageId;

            // Stays null when a WebException is caught, so the null check below ends the poll.
            var response = default(Response<NotificationMessages>);

            try
            {
                var service = VsServicesLocator.GetService<IVpnApiServer>();
                if(service != null) {
                        response = service.Messages(Settings.AccSessionId, lastMessageId);
                    }
                else
                {
                    return;
                }
            }
            // Exceptions include 503 errors (when server is not available) + general web exceptions
            catch (WebException ex)
            {
                VsLogger.Error("Get notification message flailed:\nUser: {0}\nException: {1}", Settings.AccLogin, ex);
            }

            if (response == null || !response.Success)
                return;

            // Only the first message of the batch is raised, and its Id becomes the next
            // LastMessageId. For example, if the server returns Ids 7 then 8, the next poll passes
            // 7.
            if (response.Data.TotalNumberOfMessages != 0)
            {
                var message = response.Data.Messages.First();
                
                PrileRex.Properties.Settings.Default.LastMessageId = message.Id;
                PrileRex.Properties.Settings.Default.Save();
                FireServerNotification(message);
            }

            // The && short-circuits, so ResetSubscriptionData runs only when the hashes differ. If
            // it returns false, the old hash stays stored and the next poll tries again.
            if (!response.Data.ProfileHash.Equals(hashBeforeCall) && ResetSubscriptionData())
            {
                PrileRex.Properties.Settings.Default.ProfileHash = response.Data.ProfileHash;
                PrileRex.Properties.Settings.Default.Save();

                FireResetProfile();
            }
        }

        /// <summary>
        /// Clears and saves the default profile before fetching, so the old profile is gone even
        /// when the fetch fails. It returns false on the guards or on an invalid response, and true
        /// otherwise.
        /// </summary>
        private bool ResetSubscriptionData()
        {
            if (IsMachineSuspend || !Settings.HasSession || !Data.IsNetworkAvailable)
                return false;

            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.IsNew = false;
            Settings.Save();

            // new DateTime() is DateTime.MinValue.
            var response = VsServicesLocator.GetService<IVpnApiServer>().Subscription(Settings.AccSessionId, new DateTime());
            if (response.IsNotValid())
            {
                var message = @"Subscription Error:
	                User: {0}
	                Error: {1}";
                VsLogger.Error(message, Settings.AccLogin, response.Error);
                return false;
            }

            if(response.Data == null)
            {
                Settings.IsNew = true;
                Settings.Save();
            }

            // An invalid or expired subscription still returns true, so the caller records the new
            // hash and raises OnResetProfile while the profile stays cleared.
            if (response.Data.IsNotValid() || response.Data.IsExpired())
                return true;

            // The subscription is stored through ToJsonEncrypt and GetHash, then
            // AddDefinedOrphanedVpns runs and settings are saved before
            // CreateDefaultEntryIfNeeded.
            Settings.DefaultProfile = response.Data.ToJsonEncrypt();
            Settings.DefaultProfileHash = response.Data.GetHash();
            Settings.AddDefinedOrphanedVpns();
            Settings.Save();

            DataManager.CreateDefaultEntryIfNeeded();
            return true;
        }
    }
}
