using System;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Results;

namespace PrileRex.ServicesCommunicator
{
    /// <summary>
    /// The account API of the vendor: accounts, sessions, subscription, support and server messages.
    /// A failed call answers <c>Success = false</c> with an <see cref="Error"/> saying what went wrong.
    /// </summary>
    public interface IVpnApiServer
    {
        Response<Session> Register(string login, string password, string email);

        Response<Session> Login(string login, string password);

        Response<string> Logout(string sessionId);

        /// <summary>
        /// Changes the password; the old session ends and the answer holds the new one.
        /// </summary>
        Response<Session> ChangePassword(string sessionId, string login, string oldPassword, string newPassword);

        Response<string> Recover(string email);

        /// <summary>
        /// The subscription of the session's account; <c>Data</c> is null when the account has none.
        /// </summary>
        Response<Subscription> Subscription(string sessionId, DateTime date = default(DateTime));

        Response<string> ReportTicket(string sessionId, string login, string email, DateTime expirationDate, string topic, string question, string screenshot, Statistics[] statistics);

        /// <summary>
        /// The server messages newer than <paramref name="lastMessageId"/>, oldest first.
        /// </summary>
        Response<NotificationMessages> Messages(string sessionId, int lastMessageId);

        Response<IpDataResponceObj> IpData(string sessionId);

        Response<LinkLoginResponseData> LinkLogin(string sessionId);

        Response<CheckUpdateResponseData> CheckUpdate();

        Response<VpnServersSettings> GetVpnServersSettings(string sessionId);

        Response<AllVpnServers> GetAllVpnServers(string sessionId);
    }
}
