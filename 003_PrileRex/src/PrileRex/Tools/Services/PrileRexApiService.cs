/*
 * Runs account and server-data requests against the VPN API server and keeps the results in
 * settings. Each public method checks network availability, which throws VsException when offline,
 * before calling IVpnApiServer. An invalid response is logged and turned into false or null; where
 * the signature has a ref parameter, the error is handed back through it. Register, Login, Logout
 * and Subscribe first clear stored account or profile fields and save, so a rejected call leaves
 * none of the old values behind. Successful login, registration, logout and subscription raise
 * events whose handlers run on thread-pool threads. Services are fetched from the locator on every
 * property access; no fields cache them.
 */
using System;
using System.Threading;
using CSharpAnalytics;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Extensions;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using Response = PrileRex.Common.Models.ApiServer.Response< PrileRex.Common.Models.ApiServer.Results.Session >;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Services;
using PrileRex.ServicesCommunicator;
using Subscription = PrileRex.Common.Models.ApiServer.Results.Subscription;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(IPrileRexApiService), typeof(PrileRexApiService))]
    public class PrileRexApiService : IPrileRexApiService
    {
        private static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }
        private static IDataService Data { get { return VsServicesLocator.GetService<IDataService>(); } }
        private static IDataManagerService DataManager { get { return VsServicesLocator.GetService<IDataManagerService>(); } }


        #region Events
        public event EventHandler<GenericEventArgs<string>> OnUserLogIn;
        
        /// <summary>
        /// The handler is copied to a local so that an unsubscribe after the null check cannot
        /// leave it null. Handlers run later on a pool thread, so this try/catch covers only the
        /// queuing and not exceptions thrown by handlers.
        /// </summary>
        private void FireUserLogIn(string data)
        {
            var handler = OnUserLogIn;
            if (handler != null)
            {
                try
                {
                    ThreadPool.QueueUserWorkItem(args => handler(this, new GenericEventArgs<string>(data)));
                }
                catch (Exception e)
                {
                    VsLogger.Warning("AppStateService.FireUserLogIn: {0}", e);
                }
            }
        }

        public event EventHandler<GenericEventArgs<string>> OnUserLogOut;


        private void FireUserLogOut()
        {
            var handler = OnUserLogOut;
            if (handler != null)
            {
                try
                {
                    // The log-out event carries an argument built without data.
                    ThreadPool.QueueUserWorkItem(args => handler(this, new GenericEventArgs<string>()));
                }
                catch (Exception e)
                {
                    VsLogger.Warning("AppStateService.FireUserLogOut: {0}", e);
                }
            }
        }


        public event EventHandler<GenericEventArgs<Subscription>> OnSubscribeLoaded;

        private void FireSubscribeLoaded(Subscription data)
        {
            var handler = OnSubscribeLoaded;
            if (handler != null)
            {
                try
                {
                    ThreadPool.QueueUserWorkItem(args => handler(this, new GenericEventArgs<Subscription>(data)));
                }
                catch (Exception e)
                {
                    VsLogger.Warning("AppStateService.FireSubscribeLoaded: {0}", e);
                }
            }
        }

        #endregion

        public bool Register(string login, string password, string email, ref Error error)
        {
            ValidateNetworkAvailability();

            // Clearing before the request means a rejected registration leaves no earlier account
            // or session stored.
            Settings.AccLogin = null;            
            Settings.AccEmail = null;
            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.Save();

            Response resp = VsServicesLocator.GetService<IVpnApiServer>().Register(login, password, email);
            if (resp.IsNotValid())
            {
                // The error is assigned inside the log call, so the caller receives the server's
                // error through the ref parameter.
                VsLogger.Error("AppStateService.Register Error:\r\n\tUser: {0}\r\n\tError: {1}", login, (error = resp.Error));
                return false;
            }

            Settings.AccLogin = login;
            Settings.AccEmail = email;
            // This token becomes the session id that later calls such as ChangePassword and
            // Subscribe send.
            Settings.AccSessionId = resp.Data.Token;
            Settings.Save();

            FireUserLogIn(login);
            // Only registration sends this analytics event; Login does not.
            AutoMeasurement.Client.TrackEvent("REGISTERED", "registration");

            return true;
        }

        public bool Login(string login, string password, ref Error error)
        {
            ValidateNetworkAvailability();

            Settings.AccLogin = null;
            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.AccEmail = null;
            Settings.Save();

            Response resp = VsServicesLocator.GetService<IVpnApiServer>().Login(login, password);
            if (resp.IsNotValid())
            {
                VsLogger.Error("AppStateService.Login Error:\r\n\tUser: {0}\r\n\tError: {1}", login, (error = resp.Error));
                return false;
            }

            Settings.AccLogin = login;
            Settings.AccSessionId = resp.Data.Token;
            // Login takes the email from the server response, while Register stores the email the
            // caller passed.
            Settings.AccEmail = resp.Data.UserEmail;
            Settings.Save();

            FireUserLogIn(login);

            return true;
        }

        public bool Logout(ref string error)
        {
            // The session id is captured first because it is cleared below but still needed for
            // the server logout.
            var sessionId = Settings.AccSessionId;

            // Local state is wiped and the event raised before the network check. When offline,
            // the user is logged out locally and the VsException reaches the caller only
            // afterwards.
            DataManager.DeleteDefaultEntries();

            Settings.AccSessionId = null;
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            Settings.DefineDefaultVpn(Guid.Empty);

            Settings.Save();

            FireUserLogOut();

            ValidateNetworkAvailability();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().Logout(sessionId);
            if (resp.IsNotValid())
            {
                // Unlike the other methods, Logout returns only the error message text, not the
                // Error object.
                VsLogger.Error("Logout Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, (error = resp.Error.Message));
                return false;
            }

            return true;
        }

        public bool ChangePassword(string oldPassword, string newPassword, ref Error error)
        {
            ValidateNetworkAvailability();

            Response resp = VsServicesLocator.GetService<IVpnApiServer>().ChangePassword(Settings.AccSessionId, Settings.AccLogin, oldPassword, newPassword);
            if (resp.IsNotValid())
            {
                VsLogger.Error("ChangePassword Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, (error = resp.Error));
                return false;
            }

            // The stored session id is replaced by the token returned with the password change.
            Settings.AccSessionId = resp.Data.Token;
            Settings.Save();

            return true;
        }

        public bool RecoverPassword(string email, ref Error error)
        {
            ValidateNetworkAvailability();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().Recover(email);
            if (resp.IsNotValid())
            {
                VsLogger.Error("RecoverPassword Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, (error = resp.Error));
                return false;
            }

            // The email used for recovery becomes the stored account email.
            Settings.AccEmail = email;
            Settings.Save();
            
            return true;
        }

        public bool Subscribe(ref Error error)
        {
            ValidateNetworkAvailability();
            
            Settings.DefaultProfile = null;
            Settings.DefaultProfileHash = null;
            // IsNew is cleared before the request and set back to true only when the response
            // holds no subscription data.
            Settings.IsNew = false;
            Settings.Save();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().Subscription(Settings.AccSessionId, default(DateTime));
            if (resp.IsNotValid())
            {
                VsLogger.Error("Subscription Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, (error = resp.Error));
                return false;
            }
			if(resp.Data==null)
			{
				Settings.IsNew = true;
				Settings.Save();
			}

            // An invalid or expired subscription returns false without setting error. The profile
            // fields cleared above stay null.
            if (resp.Data.IsNotValid() || resp.Data.IsExpired())
            {
                return false;
            }

            // The profile is stored as encrypted JSON next to its hash. Settings are saved before
            // CreateDefaultEntryIfNeeded runs, and subscribers are notified last.
            Settings.DefaultProfile = resp.Data.ToJsonEncrypt();
            Settings.DefaultProfileHash = resp.Data.GetHash();
            Settings.AddDefinedOrphanedVpns();
            Settings.Save();

            DataManager.CreateDefaultEntryIfNeeded();

            FireSubscribeLoaded(resp.Data);

            return true;
        }

        public bool ReportTicket(string login, string email, DateTime expirationDate, string topic, string question, string screenshot, bool addStatistics, ref Error error)
        {
            ValidateNetworkAvailability();

            Statistics[] stat = null;

            // Statistics are gathered only on request; otherwise null is sent.
            if (addStatistics)
            {
                stat = VsServicesLocator.GetService<IStatisticsService>().GetStatistics();
            }

            var resp = VsServicesLocator.GetService<IVpnApiServer>().ReportTicket(Settings.AccSessionId, login, email, expirationDate, topic, question, screenshot, stat);
            
            if (resp.IsNotValid())
            {
                VsLogger.Error("ReportTicket Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, (error = resp.Error));
                return false;
            }

            return true;
        }

        public Common.Models.ApiServer.Results.IpDataResponceObj GetIpData()
        {
            ValidateNetworkAvailability();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().IpData(Settings.AccSessionId);

            if (resp.IsNotValid())
            {
                // From here on, failures are only logged and null is returned, so callers have to
                // check for null.
                VsLogger.Error("GetIpData Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, resp.Error);
                return null;
            }

            return resp.Data;
        }

        public Common.Models.ApiServer.Results.LinkLoginResponseData GetLinkLogin()
        {
            ValidateNetworkAvailability();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().LinkLogin(Settings.AccSessionId);

            if (resp.IsNotValid())
            {
                VsLogger.Error("GetLinkLogin Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, resp.Error);
                return null;
            }

            return resp.Data;
        }

        public Common.Models.ApiServer.Results.CheckUpdateResponseData CheckUpdates()
        {
            ValidateNetworkAvailability();

            // This request sends no session id.
            var resp = VsServicesLocator.GetService<IVpnApiServer>().CheckUpdate();

            if (resp.IsNotValid())
            {
                VsLogger.Error("Check update Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, resp.Error);
                return null;
            }

            return resp.Data;
        }

        public Common.Models.ApiServer.Results.VpnServersSettings GetVpnServersSettings()
        {
            ValidateNetworkAvailability();

            // A null result from here is dereferenced inside EntryManager.TryCreate's try block,
            // so it falls back to the server's own address.
            var resp = VsServicesLocator.GetService<IVpnApiServer>().GetVpnServersSettings(Settings.AccSessionId);

            if (resp.IsNotValid())
            {
                VsLogger.Error("Get Vpn Servers Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, resp.Error);
                return null;
            }

            return resp.Data;

        }

        public Common.Models.ApiServer.Results.AllVpnServers GetAllVpnServers()
        {
            ValidateNetworkAvailability();

            var resp = VsServicesLocator.GetService<IVpnApiServer>().GetAllVpnServers(Settings.AccSessionId);

            if (resp.IsNotValid())
            {
                VsLogger.Error("Get Ip Vpn Servers Error:\r\n\tUser: {0}\r\n\tError: {1}", Settings.AccLogin, resp.Error);
                return null;
            }

            return resp.Data;
        }

        /// <summary>
        /// This throws rather than returning false, so an offline state reaches callers as
        /// VsException(NetworkNotAvailable) unless they catch it, as TryCreate does.
        /// </summary>
        private void ValidateNetworkAvailability()
        {
            if (Data.IsNetworkAvailable)
                return;

            throw new VsException(VsErrorType.NetworkNotAvailable);
        }

    }
}
