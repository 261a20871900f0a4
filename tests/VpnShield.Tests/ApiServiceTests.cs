using System;
using System.IO;
using System.Linq;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Enums;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Utility;
using PrileRex.ServicesCommunicator;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// The account jobs through the program's PrileRexApiService, against the account API stand-in.
    /// </summary>
    [Collection("ApiServer")]
    public class ApiServiceTests
    {
        private readonly ApiServerFixture _server;
        private readonly string _login = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
        private Error _error;

        public ApiServiceTests(ApiServerFixture server)
        {
            TestStorage.Use();
            _server = server;
        }

        private static IPrileRexApiService Api { get { return VsServicesLocator.GetService<IPrileRexApiService>(); } }

        private static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }

        private string Email { get { return _login + "@example.com"; } }

        [Fact]
        public void RegisterThenSignInThenSignOut()
        {
            // Logout reports its error as a string, unlike the other calls, which fill an Error.
            string logoutError = null;
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.True(Api.Logout(ref logoutError));
            Assert.True(Api.Login(_login, "pw1", ref _error));
            Assert.Equal(Email, Settings.AccEmail);
            Assert.True(Api.Logout(ref logoutError));
            Assert.Null(Settings.AccSessionId);

            // the session has ended: the server refuses it
            Assert.False(Api.Logout(ref logoutError));
            Assert.Contains("sign in again", logoutError);
        }

        [Fact]
        public void ATakenLoginIsRefused()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.False(Api.Register(_login.ToUpperInvariant(), "pw2", "other" + Email, ref _error));
            Assert.Equal(GenericError.LoginRegistered, _error.Code);
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheServersError()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.False(Api.Login(_login, "wrong", ref _error));
            Assert.Equal("Wrong login or password.", _error.Message);
            Assert.Null(Settings.AccSessionId);
        }

        /// <summary>
        /// The API client in an application domain of its own, whose configuration gives its server address.
        /// </summary>
        public sealed class OtherConfiguration : MarshalByRefObject
        {
            /// <summary>
            /// The class derives from MarshalByRefObject, so CreateInstanceAndUnwrap hands back a
            /// proxy and this method runs in the other domain, which reads that domain's
            /// configuration file.
            /// </summary>
            public string Login()
            {
                return VsServicesLocator.GetService<IVpnApiServer>().Login("nobody", "pw1").Error.Message;
            }
        }

        [Fact]
        public void AnAddressThatIsNoUriFailsTheCall()
        {
            var config = Path.Combine(TestStorage.Use(), "no-uri.config");
            // The address has no scheme; the test expects the client's error to mention "URI".
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ApiServerAddress\" value=\"127.0.0.1:18797/\" /></appSettings></configuration>");
            var domain = AppDomain.CreateDomain("no uri", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                var client = (OtherConfiguration)domain.CreateInstanceAndUnwrap(typeof(OtherConfiguration).Assembly.FullName, typeof(OtherConfiguration).FullName);
                Assert.Contains("URI", client.Login());
            }
            finally
            {
                // Unloading in finally releases the domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOneAndGivesANewSession()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            var session = Settings.AccSessionId;
            Assert.False(Api.ChangePassword("wrong", "pw2", ref _error));
            Assert.Equal("The old password is wrong.", _error.Message);

            Assert.True(Api.ChangePassword("pw1", "pw2", ref _error));
            Assert.NotEqual(session, Settings.AccSessionId);
            Assert.True(Api.Login(_login, "pw2", ref _error));
        }

        [Fact]
        public void RecoverPasswordKnowsOnlyRegisteredEmails()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.True(Api.RecoverPassword(Email, ref _error));
            Assert.False(Api.RecoverPassword("nobody" + Email, ref _error));
            Assert.Contains("No account", _error.Message);
        }

        [Fact]
        public void ASupportTicketNeedsASession()
        {
            string logoutError = null;
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.True(Api.ReportTicket(_login, Email, DateTime.UtcNow, "Connection", "It does not connect.", null, true, ref _error));
            Assert.Null(_error);

            Assert.True(Api.Logout(ref logoutError));
            Assert.False(Api.ReportTicket(_login, Email, DateTime.UtcNow, "Connection", "It does not connect.", null, true, ref _error));
            Assert.Contains("sign in again", _error.Message);
        }

        [Fact]
        public void AnUnpaidAccountHasNoSubscription()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            Assert.False(Api.Subscribe(ref _error));
            Assert.True(Settings.IsNew);
            Assert.Null(Settings.DefaultProfile);
        }

        [Fact]
        public void ASubscriptionIsStoredEncryptedAndItsServersListed()
        {
            Assert.True(Api.Register(_login, "pw1", Email, ref _error));
            _server.Post("test/subscription", "{\"login\":\"" + _login + "\",\"days\":30,\"servers\":[" +
                "{\"address\":\"127.0.0.2\",\"region\":\"US\",\"strategies\":\"Pptp, L2Tp\"}," +
                "{\"address\":\"127.0.0.3\",\"region\":\"DE\",\"strategies\":\"L2Tp\"}]}");

            Assert.True(Api.Subscribe(ref _error));
            // The stored profile must not show a server address in plain text; it is read back
            // only through FromJsonDecrypt.
            Assert.DoesNotContain("127.0.0.2", Settings.DefaultProfile);
            Assert.Equal(_login + "-vpn", VsSerializer.FromJsonDecrypt<Subscription>(Settings.DefaultProfile).GetProfile().Login);
            // The servers are expected in the order they were posted.
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, VsServicesLocator.GetService<IDataService>().GetSubscribeServers().Select(s => s.Address));
        }
    }
}
