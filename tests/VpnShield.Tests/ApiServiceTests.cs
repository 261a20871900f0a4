using System;
using System.Linq;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Enums;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Services;
using PrileRex.ServicesCommunicator;
using Xunit;

namespace PrileRex.Tests
{
    [Collection("ApiServer")]
    public class ApiServiceTests
    {
        private readonly ApiServerFixture _server;

        public ApiServiceTests(ApiServerFixture server)
        {
            _server = server;
        }

        private static IVpnApiServer Api { get { return VsServicesLocator.GetService<IVpnApiServer>(); } }

        private static string NewLogin()
        {
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        [Fact]
        public void RegisterLoginLogout()
        {
            var login = NewLogin();
            Assert.True(Api.Register(login, "pw1", login + "@example.com").IsValid());
            Assert.Equal(GenericError.LoginRegistered, Api.Register(login, "pw1", "other" + login + "@example.com").Error.Code);
            var session = Api.Login(login, "pw1");
            Assert.Equal(login + "@example.com", session.Data.UserEmail);
            Assert.True(Api.Logout(session.Data.Token).IsValid());
            Assert.Contains("session", Api.Logout(session.Data.Token).Error.Message);
            Assert.Equal("Wrong login or password.", Api.Login(login, "bad").Error.Message);
        }

        [Fact]
        public void ChangeRecoverSubscription()
        {
            var login = NewLogin();
            var token = Api.Register(login, "pw1", login + "@example.com").Data.Token;
            Assert.Equal("The old password is wrong.", Api.ChangePassword(token, login, "bad", "pw2").Error.Message);
            var token2 = Api.ChangePassword(token, login, "pw1", "pw2").Data.Token;
            Assert.True(Api.Login(login, "pw2").IsValid());
            Assert.True(Api.Recover(login + "@example.com").IsValid());
            Assert.False(Api.Recover("no" + login + "@example.com").IsValid());
            var unpaid = Api.Subscription(token2);
            Assert.True(unpaid.Success);
            Assert.Null(unpaid.Data);
            _server.Post("test/subscription", "{\"login\":\"" + login + "\",\"days\":30,\"servers\":[{\"address\":\"127.0.0.2\",\"region\":\"US\",\"strategies\":\"Pptp, L2Tp\"}]}");
            var paid = Api.Subscription(token2, default(DateTime));
            Assert.False(paid.Data.IsExpired());
            Assert.Equal("127.0.0.2", paid.Data.GetProfile().Servers.Single().Address);
            Assert.Equal(new[] { "Pptp", "L2Tp" }, paid.Data.GetProfile().Servers.Single().GetStrategies());
            _server.Post("test/message", "{\"login\":\"" + login + "\",\"title\":\"Hello\",\"text\":\"<b>Hi</b>\"}");
            var messages = Api.Messages(token2, 0);
            Assert.Equal("Hello", messages.Data.Messages.Single().Base64DecodedTitle);
            Assert.NotEqual(string.Empty, messages.Data.ProfileHash);
            Assert.Equal(0, Api.Messages(token2, messages.Data.Messages.Single().Id).Data.TotalNumberOfMessages);
            Assert.True(Api.ReportTicket(token2, login, login + "@example.com", DateTime.UtcNow, "t", "q", null, new[] { new Statistics { Event = "e" } }).IsValid());
            Assert.Equal("US", Api.GetVpnServersSettings(token2).Data.VpnServersList.Keys.Single());
            Assert.Equal("US", Api.GetAllVpnServers(token2).Data.Servers["127.0.0.2"].country_code);
            Assert.Equal("127.0.0.1", Api.IpData(token2).Data.UserIp);
            Assert.Contains("account?code=", Api.LinkLogin(token2).Data.LinkLogin);
            Assert.Equal("false", Api.CheckUpdate().Data.IsApdateAvailable);
        }
    }
}
