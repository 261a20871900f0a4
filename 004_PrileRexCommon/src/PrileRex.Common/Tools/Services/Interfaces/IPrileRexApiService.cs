/*
 * Contract for the client of the main account API. Account actions report success as a bool,
 * queries return the response data classes directly, and events fire on login, on logout and when
 * a Subscription loads.
 */
using System;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IPrileRexApiService
    {
        
        event EventHandler<GenericEventArgs<string>> OnUserLogIn;
        event EventHandler<GenericEventArgs<string>> OnUserLogOut;
        event EventHandler<GenericEventArgs<Subscription>> OnSubscribeLoaded;

        /// <summary>
        /// These account methods return a bool and pass error details back through a ref Error;
        /// Logout uses a ref string instead.
        /// </summary>
        bool Register(string login, string password, string email, ref Error error);

        bool Login(string login, string password, ref Error error);

        bool Logout(ref string error);

        bool ChangePassword(string oldPassword, string newPassword, ref Error error);

        bool RecoverPassword(string email, ref Error error);

        bool Subscribe(ref Error error);

        bool ReportTicket(string login, string email, DateTime expirationDate, string topic, string question, string screenshot, bool addStatistics, ref Error error);

        IpDataResponceObj GetIpData();

        LinkLoginResponseData GetLinkLogin();

        CheckUpdateResponseData CheckUpdates();

        VpnServersSettings GetVpnServersSettings();

        AllVpnServers GetAllVpnServers();
    }
}
