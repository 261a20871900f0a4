/*
 * Carries out account operations: register, login, logout, password change and recovery,
 * subscription load and support ticket. Each sends one request through IVpnApiServer and writes
 * the result into ISettingsService. Every method except Logout starts with
 * ValidateNetworkAvailability, which throws VsException when offline, so callers get an exception
 * instead of a false return. On a failed response, a method logs the error, passes the server
 * error back through its ref parameter and returns false. Register, Login, Logout and Subscribe
 * raise OnUserLogIn, OnUserLogOut or OnSubscribeLoaded on thread-pool threads after saving
 * settings.
 */
using System;
using System.Threading;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using VpnShield.ServicesCommunicator;
using CSharpAnalytics.AutoMeasurement;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(ITorvarelApiService), typeof(TorvarelApiService))]
    public class TorvarelApiService : ITorvarelApiService
    {
        /* ========================================================================== */

        static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }
        /// <summary>
        /// These properties resolve their services on every access and do not cache them.
        /// </summary>
        static IDataService Data { get { return VsServicesLocator.GetService<IDataService>(); } }
        static IDataManagerService DataManager { get { return VsServicesLocator.GetService<IDataManagerService>(); } }

        /* ========================================================================== */

        #region On User Login

        public event EventHandler<GenericEventArgs<string>> OnUserLogIn;

        /// <summary>
        /// The delegate is copied before the null check so that a concurrent unsubscribe cannot
        /// null it. The handler runs later on a thread-pool thread and receives the login name.
        /// </summary>
        private void FireUserLogIn(string data)
        {
            var handler = OnUserLogIn;
            if (handler != null)
            {
                try
                {
                    ThreadPool.QueueUserWorkItem(state => handler(this, new GenericEventArgs<string>(data)));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("AppStateService.FireUserLogIn: {0}", ex);
                }
            }
        }

        #endregion

        /* ========================================================================== */

        #region On User Logout

        public event EventHandler<GenericEventArgs<string>> OnUserLogOut;

        /// <summary>
        /// Handlers get a GenericEventArgs built with its parameterless constructor, carrying no
        /// login.
        /// </summary>
        private void FireUserLogOut()
        {
            var handler = OnUserLogOut;
            if (handler != null)
            {
                try
                {
                    ThreadPool.QueueUserWorkItem(state => handler(this, new GenericEventArgs<string>()));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("AppStateService.FireUserLogOut: {0}", ex);
                }
            }
        }

        #endregion

        /* ========================================================================== */

        #region On Subscribe Loaded

        public event EventHandler<GenericEventArgs<Subscription>> OnSubscribeLoaded;

        /// <summary>
        /// Handlers receive the same Subscription object that Subscribe has just stored in
        /// settings.
        /// </summary>
        private void FireSubscribeLoaded(Subscription data)
        {
            var handler = OnSubscribeLoaded;
            if (handler != null)
            {
                try
                {
                    ThreadPool.QueueUserWorkItem(state => handler(this, new GenericEventArgs<Subscription>(data)));
                }
                catch (Exception ex)
                {
                    VsLogger.Warning("AppStateService.FireSubscribeLoaded: {0}", ex);
                }
            }
        }
        #endregion

        /* ========================================================================== */

        public bool Register(string login, string password, string email, ref Error error)
        {
            // Account and profile settings are cleared and saved before the request, so a failed
            // registration leaves no account signed in instead of the previous one.
            ValidateNetworkAvailability();

            Settings.AccLogin = null; ;
            Settings.AccEmail = null;
            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;

            Settings.Save();

            var response = VsServicesLocator.GetService<IVpnApiServer>().Register(login, password, email);
            if (response.IsNotValid())
            {
                var message = "AppStateService.Register Error:\r\n\tUser: {0}\r\n\tError: {1}";
                // The error is assigned inside the argument list, so the logged value and the one
                // returned to the caller are the same object.
                VsLogger.Error(message, login, error = response.Error);
                return false;
            }

            Settings.AccLogin = login;
            Settings.AccEmail = email;
            // This token becomes the session id that later calls send, including Subscribe,
            // ChangePassword, ReportTicket and the notification polling.
            Settings.AccSessionId = response.Data.Token;
            Settings.Save();

            FireUserLogIn(login);

            // Only registration records this analytics event; Login does not.
            Client.TrackEvent("REGISTERED", "registration");
            return true;
        }

        public bool Login(string login, string password, ref Error error)
        {
            ValidateNetworkAvailability();

            // Unlike Register, AccEmail is not cleared here, so a previously stored email stays in
            // settings.
            Settings.AccLogin = null;
            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;

            Settings.Save();

            var response = VsServicesLocator.GetService<IVpnApiServer>().Login(login, password);
            if (response.IsNotValid())
            {
                var message = "AppStateService.Login Error:\r\n\tUser: {0}\r\n\tError: {1}";
                VsLogger.Error(message, login, error = response.Error);
                return false;
            }

            Settings.AccLogin = login;
            Settings.AccSessionId = response.Data.Token;
            Settings.Save();

            FireUserLogIn(login);
            return true;
        }

        public bool Logout(ref string error)
        {
            // Read before the settings are wiped, because the server logout below needs the old
            // session id.
            var currentSessionId = Settings.AccSessionId;
            DataManager.DeleteDefaultEntries();

            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            // Passes Guid.Empty to DefineDefaultVpn.
            Settings.DefineDefaultVpn(Guid.Empty);

            Settings.Save();

            FireUserLogOut();

            // This check runs after the local sign-out, so when offline the VsException is thrown
            // with settings already cleared and OnUserLogOut already queued.
            ValidateNetworkAvailability();

            var logoutResponse = VsServicesLocator.GetService < IVpnApiServer>().Logout(currentSessionId);
            if (logoutResponse.IsNotValid())
            {
                var message = "Logout Error:\r\n\tUser: {0}\r\n\tError: {1}";
                // Here the error is the message string, not an Error object. AccLogin is never
                // cleared by Logout, so the log still names the user.
                VsLogger.Error(message, Settings.AccLogin, error = logoutResponse.Error.Message);
                return false;
            }

            return true;
        }

        public bool ChangePassword(string oldPassword, string newPassword, ref Error error)
        {
            ValidateNetworkAvailability();

            // It sends the current session id and login along with both passwords.
            var response = VsServicesLocator.GetService<IVpnApiServer>().ChangePassword(Settings.AccSessionId, Settings.AccLogin, oldPassword, newPassword);
            if (response.IsNotValid())
            {
                var message = "ChangePassword Error:\r\n\tUser: {0}\r\n\tError: {1}";
                VsLogger.Error(message, Settings.AccLogin, error = response.Error);
                return false;
            }

            // On success, the token in the response replaces AccSessionId.
            Settings.AccSessionId = response.Data.Token;
            Settings.Save();
            return true;
        }

        public bool RecoverPassword(string email, ref Error error)
        {
            ValidateNetworkAvailability();

            var response = VsServicesLocator.GetService<IVpnApiServer>().Recover(email);
            if (response.IsNotValid())
            {
                var message = "RecoverPassword Error:\r\n\tUser: {0}\r\n\tError: {1}";
                VsLogger.Error(message, Settings.AccLogin, error = response.Error);
                return false;
            }

            // The email is stored only after the server accepts the recovery request.
            Settings.AccEmail = email;
            Settings.Save();
            return true;
        }

        /// <summary>
        /// The same steps as ResetSubscriptionData in ServerNotificationService, but invalid or
        /// expired data returns false, and success also raises OnSubscribeLoaded.
        /// </summary>
        public bool Subscribe(ref Error error)
        {
            ValidateNetworkAvailability();

            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.IsNew = false;
            Settings.Save();

            // new DateTime() is DateTime.MinValue.
            var response = VsServicesLocator.GetService<IVpnApiServer>().Subscription(Settings.AccSessionId, new DateTime());
            if (response.IsNotValid())
            {
                var message = "Subscription Error:\r\n\tUser: {0}\r\n\tError: {1}";
                VsLogger.Error(message, Settings.AccLogin, error = response.Error);
                return false;
            }

            if(response.Data == null)
            {
                Settings.IsNew = true;
                Settings.Save();
            }

            // It returns false without setting error, and the profile cleared above stays empty.
            if (response.Data.IsNotValid() || response.Data.IsExpired())
                return false;

            Settings.DefaultProfile = response.Data.ToJsonEncrypt();
            Settings.DefaultProfileHash = response.Data.GetHash();
            Settings.AddDefinedOrphanedVpns();
            Settings.Save();

            DataManager.CreateDefaultEntryIfNeeded();

            FireSubscribeLoaded(response.Data);
            return true;
        }
        public bool ReportTicket(string login, string email, DateTime expirationDate, string topic, string question, string screenshot, bool addStatistics, ref Error error)
        {
            ValidateNetworkAvailability();

            // Stays null when addStatistics is false and is passed to the server that way.
            var stat = default(Statistics[]);

            if (addStatistics)
            {
                stat = VsServicesLocator.GetService<IStatisticsService>().GetStatistics();
            }

            var response = VsServicesLocator.GetService<IVpnApiServer>().ReportTicket(Settings.AccSessionId, login, email, expirationDate, topic, question, screenshot, stat);
            if (response.IsNotValid())
            {
                var message = "ReportTicket Error:\r\n\tUser: {0}\r\n\tError: {1}";
                VsLogger.Error(message, Settings.AccLogin, error = response.Error);
                return false;
            }

            return true;
        }

        #region Private Methods

        /// <summary>
        /// Throws instead of returning, so callers never see a false result for a missing network.
        /// </summary>
        private void ValidateNetworkAvailability()
        {
            if (Data.IsNetworkAvailable) return;
            
            throw new VsException(VsErrorType.NetworkNotAvailable);
        }
        #endregion
    }
}
