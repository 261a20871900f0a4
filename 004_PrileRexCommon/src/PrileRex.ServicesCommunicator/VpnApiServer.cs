/*
 * Sends account API calls over HTTP. Each public method fills only the ApiRequest fields its call
 * needs and passes them, with an endpoint name, to Call. Call reads the base address from
 * configuration, POSTs the request as JSON and parses the reply as Response<T>. Failures that Call
 * catches come back as a Response with Success false and an Error, not as exceptions.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using PrileRex.Common;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Requests;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;

namespace PrileRex.ServicesCommunicator
{
    /// <summary>
    /// HTTP client of the account API: each call POSTs its JSON body to <c>{ApiServerAddress}api/{call}</c>
    /// and reads a JSON <see cref="Response{T}"/>. The address is the appSettings key <c>ApiServerAddress</c>.
    /// </summary>
    [VsService(typeof(IVpnApiServer), typeof(VpnApiServer))]
    public class VpnApiServer : IVpnApiServer
    {
        private const string AddressKey = "ApiServerAddress";

        /// <summary>
        /// Private, so other code cannot create instances with new.
        /// </summary>
        private VpnApiServer()
        {
        }

        #region IVpnApiServer

        public Response<Session> Register(string login, string password, string email)
        {
            return Call<Session>("register", new ApiRequest { Login = login, Password = password, Email = email });
        }

        public Response<Session> Login(string login, string password)
        {
            return Call<Session>("login", new ApiRequest { Login = login, Password = password });
        }

        public Response<string> Logout(string sessionId)
        {
            return Call<string>("logout", new ApiRequest { Session = sessionId });
        }

        public Response<Session> ChangePassword(string sessionId, string login, string oldPassword, string newPassword)
        {
            // The old password goes in Password and the new one in NewPassword, next to the
            // session and login.
            return Call<Session>("change_password", new ApiRequest { Session = sessionId, Login = login, Password = oldPassword, NewPassword = newPassword });
        }

        public Response<string> Recover(string email)
        {
            return Call<string>("recover", new ApiRequest { Email = email });
        }

        public Response<Subscription> Subscription(string sessionId, DateTime date = default(DateTime))
        {
            return Call<Subscription>("subscription", new ApiRequest { Session = sessionId, Date = date });
        }

        public Response<string> ReportTicket(string sessionId, string login, string email, DateTime expirationDate, string topic, string question, string screenshot, Statistics[] statistics)
        {
            return Call<string>("report_ticket", new ApiRequest
            {
                Session = sessionId, Login = login, Email = email, ExpirationDate = expirationDate,
                Topic = topic, Question = question, Screenshot = screenshot, Statistics = statistics
            });
        }

        public Response<NotificationMessages> Messages(string sessionId, int lastMessageId)
        {
            return Call<NotificationMessages>("messages", new ApiRequest { Session = sessionId, LastMessageId = lastMessageId });
        }

        public Response<IpDataResponceObj> IpData(string sessionId)
        {
            return Call<IpDataResponceObj>("ip_data", new ApiRequest { Session = sessionId });
        }

        public Response<LinkLoginResponseData> LinkLogin(string sessionId)
        {
            return Call<LinkLoginResponseData>("link_login", new ApiRequest { Session = sessionId });
        }

        public Response<CheckUpdateResponseData> CheckUpdate()
        {
            // Takes no session; it sends the running application's version as text.
            return Call<CheckUpdateResponseData>("check_update", new ApiRequest { Version = VsApplication.Version.ToString() });
        }

        public Response<VpnServersSettings> GetVpnServersSettings(string sessionId)
        {
            return Call<VpnServersSettings>("vpn_servers_settings", new ApiRequest { Session = sessionId });
        }

        public Response<AllVpnServers> GetAllVpnServers(string sessionId)
        {
            return Call<AllVpnServers>("all_vpn_servers", new ApiRequest { Session = sessionId });
        }

        #endregion

        #region Transport

        private static Response<T> Call<T>(string call, ApiRequest request)
        {
            var address = ConfigurationManager.AppSettings[AddressKey];
            // Checked before building the Uri: an absent or empty setting returns a failed
            // response. Without this check, a null address would throw ArgumentNullException,
            // which Call does not catch.
            if (string.IsNullOrEmpty(address))
            {
                return Failed<T>("The account server address (appSettings " + AddressKey + ") is not set.");
            }

            try
            {
                // The endpoint resolves relative to the base address, so its trailing slash
                // matters: a base ending in v1/ gives .../v1/api/login, while one ending in v1
                // without the slash drops v1 and gives .../api/login. A malformed address throws
                // UriFormatException, which is caught below.
                var web = WebRequest.Create(new Uri(new Uri(address), "api/" + call));
                web.Method = "POST";
                web.ContentType = "application/json";
                var body = Encoding.UTF8.GetBytes(request.ToJson());
                // Disposing the request stream completes the body before GetResponse is called.
                using (var stream = web.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                // GetResponse throws WebException for HTTP error statuses, so only successful
                // replies reach Read here.
                using (var response = web.GetResponse())
                {
                    return Read<T>(response);
                }
            }
            catch (WebException ex)
            {
                VsLogger.Warning("VpnApiServer.{0} failed: {1}", call, ex.Message);
                // An error reply may still carry a JSON Response from the server; ReadError parses
                // it and yields null when the body does not parse.
                var answer = ex.Response == null ? null : ReadError<T>(ex.Response);
                // The server's reply is kept only if it names an Error; otherwise the result is a
                // failure holding the exception message.
                return answer != null && answer.Error != null ? answer : Failed<T>(ex.Message);
            }
            catch (Exception ex) when (ex is SerializationException || ex is UriFormatException)
            {
                // Reached when a successful reply is not valid JSON for Response<T> or when Uri
                // rejects the address; other exception types reach the caller.
                VsLogger.Warning("VpnApiServer.{0} failed: {1}", call, ex.Message);
                return Failed<T>(ex.Message);
            }
        }

        private static Response<T> Read<T>(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // Reads the whole body as UTF-8 text, then parses it as the Response<T> envelope.
                return VsSerializer.FromJson<Response<T>>(reader.ReadToEnd());
            }
        }

        private static Response<T> ReadError<T>(WebResponse response)
        {
            try
            {
                return Read<T>(response);
            }
            catch (SerializationException)
            {
                // Only a parse failure becomes null, which makes Call fall back to the exception
                // message.
                return null;
            }
        }

        private static Response<T> Failed<T>(string message)
        {
            // The failure envelope: Success false and an Error carrying only the message.
            return new Response<T> { Success = false, Error = new Error { Message = message } };
        }

        #endregion
    }
}
