// Stand-in for the vendor's account API, billing included, used only where that server can't be had (tests, local runs).
// A small HTTP server on 127.0.0.1 answering the program's API client (IVpnApiServer): POST /api/<call> with a JSON body,
// answered with {"success", "data", "error": {"code", "message"}} (an HTTP error status when refused). Accounts, sessions,
// recovery mails, support tickets and server messages are kept in memory and checked for real. Every account is unpaid
// (no subscription: data null) unless a test's own call sets one. Calls only tests make:
//   POST /test/subscription {login, days, servers: [{address (127.0.0.x), region, strategies}],
//                            message (optional, sent with the subscription): {type (0 info, 1 warning, 2 error), title, text, link}}
//   POST /test/message {login, title, text, link}      POST /test/release {version, url}
// Usage: mono VpnShieldApiStandIn.exe <port>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace ApiStandIn
{
    internal static class Program
    {
        private sealed class Account
        {
            public string Login, Password, Email, Product, VpnLogin, VpnPassword, SharedSecret;
            public DateTime Expires = DateTime.MinValue;
            public Dictionary<string, object> Message;
            public List<Dictionary<string, object>> Servers = new List<Dictionary<string, object>>();
            public readonly List<Dictionary<string, object>> Messages = new List<Dictionary<string, object>>();
        }

        private sealed class ApiError : Exception
        {
            public readonly int Status, Code;

            public ApiError(int status, int code, string message) : base(message)
            {
                Status = status;
                Code = code;
            }
        }

        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private static readonly List<Account> Accounts = new List<Account>();
        private static readonly Dictionary<string, Account> Sessions = new Dictionary<string, Account>();
        private static readonly Dictionary<string, Account> Links = new Dictionary<string, Account>();
        private static readonly List<string> Mails = new List<string>();
        private static readonly List<Dictionary<string, object>> Tickets = new List<Dictionary<string, object>>();
        private static int _lastMessageId;
        private static string _base, _release, _releaseUrl;

        private static void Main(string[] args)
        {
            _base = "http://127.0.0.1:" + int.Parse(args[0], CultureInfo.InvariantCulture) + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(_base);
            listener.Start();
            Console.WriteLine("Account API stand-in listening on " + _base);
            while (true)
            {
                Handle(listener.GetContext()); // one call at a time: the state needs no locks
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var answer = new Dictionary<string, object> { { "success", true } };
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var request = body.Trim().Length == 0 ? new Dictionary<string, object>() : Json.Deserialize<Dictionary<string, object>>(body);
                answer["data"] = Answer(context.Request, request);
            }
            catch (Exception ex)
            {
                var error = ex as ApiError ?? new ApiError(500, 0, ex.Message);
                context.Response.StatusCode = error.Status;
                answer["success"] = false;
                answer["error"] = new Dictionary<string, object> { { "code", error.Code }, { "message", error.Message } };
            }
            var bytes = Encoding.UTF8.GetBytes(Json.Serialize(answer));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static object Answer(HttpListenerRequest http, Dictionary<string, object> r)
        {
            Account account;
            switch (http.Url.AbsolutePath)
            {
                case "/api/register":
                    Require(r, "login", "password", "email");
                    if (Find(a => Same(a.Login, Str(r, "login"))) != null)
                        throw new ApiError(409, 1, "The login " + Str(r, "login") + " is already registered.");
                    if (Find(a => Same(a.Email, Str(r, "email"))) != null)
                        throw new ApiError(409, 2, "The email " + Str(r, "email") + " is already registered.");
                    account = new Account { Login = Str(r, "login"), Password = Str(r, "password"), Email = Str(r, "email") };
                    Accounts.Add(account);
                    return NewSession(account);
                case "/api/login":
                    account = Find(a => Same(a.Login, Str(r, "login")));
                    if (account == null || account.Password != Str(r, "password"))
                        throw new ApiError(401, 0, "Wrong login or password.");
                    return NewSession(account);
                case "/api/logout":
                    SessionOf(r);
                    Sessions.Remove(Str(r, "session"));
                    return "Signed out.";
                case "/api/change_password":
                    account = SessionOf(r);
                    Require(r, "new_password");
                    if (account.Password != Str(r, "password"))
                        throw new ApiError(403, 0, "The old password is wrong.");
                    account.Password = Str(r, "new_password");
                    Sessions.Remove(Str(r, "session"));
                    return NewSession(account);
                case "/api/recover":
                    account = Find(a => Same(a.Email, Str(r, "email")));
                    if (account == null)
                        throw new ApiError(404, 0, "No account is registered with the email " + Str(r, "email") + ".");
                    Mails.Add("To " + account.Email + ": how to set a new password for " + account.Login);
                    return "A recovery mail was sent to " + account.Email + ".";
                case "/api/subscription":
                    return SubscriptionOf(SessionOf(r));
                case "/api/report_ticket":
                    r["account"] = SessionOf(r).Login;
                    Tickets.Add(r);
                    return Tickets.Count.ToString(CultureInfo.InvariantCulture);
                case "/api/messages":
                    account = SessionOf(r);
                    var last = r.ContainsKey("last_message_id") ? Convert.ToInt32(r["last_message_id"], CultureInfo.InvariantCulture) : 0;
                    var news = account.Messages.Where(m => (int)m["id"] > last).ToList();
                    return new Dictionary<string, object> { { "total_msg", news.Count }, { "messages", news }, { "udata_hash", ProfileHash(account) } };
                case "/api/ip_data":
                    account = SessionOf(r);
                    var ip = http.RemoteEndPoint.Address.ToString();
                    return new Dictionary<string, object>
                    {
                        { "external_ip", ip }, { "user_ip", ip }, { "user_id", account.Login },
                        { "external_is_vpn_server", account.Servers.Any(s => (string)s["address"] == ip) }
                    };
                case "/api/link_login":
                    account = SessionOf(r);
                    var code = Guid.NewGuid().ToString("N");
                    Links[code] = account;
                    return new Dictionary<string, object> { { "login_url", _base + "account?code=" + code } };
                case "/account":
                    if (!Links.TryGetValue(http.QueryString["code"] ?? string.Empty, out account))
                        throw new ApiError(404, 0, "The sign-in link is unknown or already used.");
                    Links.Remove(http.QueryString["code"]);
                    return new Dictionary<string, object> { { "login", account.Login }, { "email", account.Email }, { "paid", Paid(account) } };
                case "/api/check_update":
                    var current = Str(r, "version") ?? "0.0";
                    var newer = _release != null && new Version(_release) > new Version(current);
                    return new Dictionary<string, object>
                    {
                        { "must_to_update", "false" }, { "update_available", newer ? "true" : "false" }, { "current_version", newer ? _release : current },
                        { "links", newer ? new object[] { new Dictionary<string, object> { { "url_to_update", _releaseUrl }, { "url_type", "exe" } } } : new object[0] }
                    };
                case "/api/vpn_servers_settings":
                    account = SessionOf(r);
                    var list = new Dictionary<string, object>();
                    var paid = Paid(account);
                    foreach (var server in paid ? account.Servers : new List<Dictionary<string, object>>())
                        list[(string)server["region"]] = server["address"];
                    return new Dictionary<string, object>
                    {
                        { "account_status", paid ? "paid" : "unpaid" }, { "vpn_login", paid ? account.VpnLogin : null },
                        { "vpn_password", paid ? account.VpnPassword : null }, { "vpn_shared_secret", paid ? account.SharedSecret : null }, { "vpn_server_list", list }
                    };
                case "/api/all_vpn_servers":
                    account = SessionOf(r);
                    var all = new Dictionary<string, object>();
                    foreach (var server in account.Servers)
                        all[(string)server["address"]] = new Dictionary<string, object>
                        {
                            { "country_code", server["region"] }, { "hostname", server["address"] }, { "ipv4", server["address"] }, { "ipv6", string.Empty }
                        };
                    return new Dictionary<string, object> { { "vpn_servers", all } };
                case "/test/subscription":
                    account = Find(a => Same(a.Login, Str(r, "login")));
                    if (account == null)
                        throw new ApiError(404, 0, "No account " + Str(r, "login") + ".");
                    var servers = ((ArrayList)r["servers"]).Cast<Dictionary<string, object>>().Select(s => new Dictionary<string, object>
                    {
                        { "address", Str(s, "address") }, { "region", Str(s, "region") }, { "strategies", Str(s, "strategies") }
                    }).ToList();
                    if (servers.Any(s => !((string)s["address"] ?? string.Empty).StartsWith("127.0.0.", StringComparison.Ordinal)))
                        throw new ApiError(400, 0, "The stand-in's VPN servers must be on 127.0.0.x addresses.");
                    var now = DateTime.UtcNow;
                    account.Expires = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc).AddDays(Convert.ToDouble(r["days"], CultureInfo.InvariantCulture));
                    account.Product = "vpnshield." + Str(r, "days") + "days";
                    account.Servers = servers;
                    account.Message = r.ContainsKey("message") ? (Dictionary<string, object>)r["message"] : null;
                    account.VpnLogin = account.Login + "-vpn";
                    account.VpnPassword = Guid.NewGuid().ToString("N").Substring(0, 12);
                    account.SharedSecret = Guid.NewGuid().ToString("N").Substring(0, 16);
                    return null;
                case "/test/message":
                    account = Find(a => Same(a.Login, Str(r, "login")));
                    if (account == null)
                        throw new ApiError(404, 0, "No account " + Str(r, "login") + ".");
                    account.Messages.Add(new Dictionary<string, object>
                    {
                        { "id", ++_lastMessageId }, { "type", 0 }, { "title", Convert.ToBase64String(Encoding.UTF8.GetBytes(Str(r, "title") ?? string.Empty)) },
                        { "text", Str(r, "text") }, { "link", Str(r, "link") }, { "date", Date(DateTime.UtcNow) }
                    });
                    return _lastMessageId;
                case "/test/release":
                    Require(r, "version");
                    _release = Str(r, "version");
                    _releaseUrl = Str(r, "url");
                    return null;
                default:
                    throw new ApiError(404, 0, "Unknown call " + http.Url.AbsolutePath + ".");
            }
        }

        private static Dictionary<string, object> SubscriptionOf(Account account)
        {
            if (account.Expires == DateTime.MinValue)
                return null; // unpaid: no subscription
            var profile = new Dictionary<string, object>
            {
                { "login", account.VpnLogin }, { "password", account.VpnPassword }, { "shared_secret", account.SharedSecret }, { "servers", account.Servers }
            };
            var subscription = new Dictionary<string, object>
            {
                {
                    "result", new Dictionary<string, object>
                    {
                        { "product_id", account.Product }, { "expiration_date", Date(account.Expires) },
                        { "profile", Convert.ToBase64String(Encoding.UTF8.GetBytes(Json.Serialize(profile))) }
                    }
                }
            };
            if (account.Message != null)
                subscription["message"] = account.Message;
            return subscription;
        }

        private static string ProfileHash(Account account)
        {
            var subscription = SubscriptionOf(account);
            if (subscription == null)
                return string.Empty;
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(Json.Serialize(subscription)))).Replace("-", string.Empty);
        }

        private static Dictionary<string, object> NewSession(Account account)
        {
            var token = Guid.NewGuid().ToString("N");
            Sessions[token] = account;
            return new Dictionary<string, object> { { "token", token }, { "email", account.Email } };
        }

        private static Account SessionOf(Dictionary<string, object> r)
        {
            Account account;
            if (!Sessions.TryGetValue(Str(r, "session") ?? string.Empty, out account))
                throw new ApiError(401, 0, "The session has ended or is unknown: please sign in again.");
            return account;
        }

        private static void Require(Dictionary<string, object> r, params string[] keys)
        {
            foreach (var key in keys.Where(key => string.IsNullOrEmpty(Str(r, key))))
                throw new ApiError(400, 0, "The call needs " + key + ".");
        }

        private static bool Paid(Account account)
        {
            return account.Expires > DateTime.UtcNow;
        }

        private static Account Find(Func<Account, bool> match)
        {
            return Accounts.FirstOrDefault(match);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static string Str(Dictionary<string, object> r, string key)
        {
            object value;
            return r.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        private static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }
    }
}
