/*
 * Checks that the service locator resolves each service interface the program uses, that the
 * command service raises its subscription event only for a readable subscribe command file, and
 * that the app state service drops and reports a subscription once its expiration date has passed.
 * Each event test attaches a handler that sets a ManualResetEventSlim, triggers the service, and
 * waits on the signal with a timeout. The handler is detached in finally so later tests see no
 * leftover subscriber.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.Command;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Utility;
using PrileRex.ServicesCommunicator;
using Xunit;

namespace PrileRex.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Each test class calls TestStorage.Use first, so the storage folder is redirected and the
        /// program's assembly is loaded before any service is looked up.
        /// </summary>
        public ServicesTests()
        {
            TestStorage.Use();
        }

        [Fact]
        public void EveryServiceIsFoundInTheProgramsAssemblies()
        {
            // Eleven interfaces are checked in turn; any null result fails the test.
            Assert.NotNull(VsServicesLocator.GetService<ISettingsService>());
            Assert.NotNull(VsServicesLocator.GetService<IDataService>());
            Assert.NotNull(VsServicesLocator.GetService<IDataManagerService>());
            Assert.NotNull(VsServicesLocator.GetService<IAppStateService>());
            Assert.NotNull(VsServicesLocator.GetService<IStatisticsService>());
            Assert.NotNull(VsServicesLocator.GetService<ICommandService>());
            Assert.NotNull(VsServicesLocator.GetService<IVpnWatcherService>());
            Assert.NotNull(VsServicesLocator.GetService<IWlanWatcherService>());
            Assert.NotNull(VsServicesLocator.GetService<IServerNotificationsService>());
            Assert.NotNull(VsServicesLocator.GetService<IPrileRexApiService>());
            Assert.NotNull(VsServicesLocator.GetService<IVpnApiServer>());
        }

        [Fact]
        public void SubscribeCommandFileRaisesSubscriptionChanged()
        {
            var commands = VsServicesLocator.GetService<ICommandService>();
            var received = new ManualResetEventSlim();
            EventHandler<PrileRex.Common.Models.EventsArgs.GenericEventArgs<VsCommand>> handler = (s, e) => received.Set();
            commands.OnSubscriptionChanged += handler;
            try
            {
                // The command file lives in the shared temporary folder, and the second half of
                // the test overwrites the same path.
                var file = Path.Combine(TestStorage.Use(), "command.xml");
                File.WriteAllText(file, VsSerializer.ToXml(new VsCommand { Type = VsCommandType.Subscribe }));
                commands.Execute(file);
                // Five seconds allows for the event to be raised off the calling thread.
                Assert.True(received.Wait(5000));

                // Reset clears the first signal, so the next wait measures only the second
                // Execute.
                received.Reset();
                // Text that is not a serialized command must raise no event within the shorter 500
                // ms wait.
                File.WriteAllText(file, "not a command at all");
                commands.Execute(file);
                Assert.False(received.Wait(500));
            }
            finally
            {
                commands.OnSubscriptionChanged -= handler;
            }
        }

        [Fact]
        public void ExpiredSubscriptionIsRemovedAndReported()
        {
            var settings = VsServicesLocator.GetService<ISettingsService>();
            var state = VsServicesLocator.GetService<IAppStateService>();
            // CheckSubscriptionExpiration is non-public, so it is found by reflection on the
            // service's concrete type and invoked directly rather than waited for.
            var check = state.GetType().GetMethod("CheckSubscriptionExpiration", BindingFlags.NonPublic | BindingFlags.Instance);
            var expired = new ManualResetEventSlim();
            EventHandler<PrileRex.Common.Models.EventsArgs.GenericEventArgs<Subscription>> handler = (s, e) => expired.Set();
            state.OnSubscribeExpired += handler;
            try
            {
                // A subscription that ends three days from now must stay in DefaultProfile and
                // raise no event.
                settings.DefaultProfile = Subscription(DateTime.UtcNow.AddDays(3)).ToJsonEncrypt();
                check.Invoke(state, null);
                Assert.NotNull(settings.DefaultProfile);
                Assert.False(expired.Wait(500));

                // An end date one day in the past must clear DefaultProfile to null and raise
                // OnSubscribeExpired.
                settings.DefaultProfile = Subscription(DateTime.UtcNow.AddDays(-1)).ToJsonEncrypt();
                check.Invoke(state, null);
                Assert.Null(settings.DefaultProfile);
                Assert.True(expired.Wait(5000));
            }
            finally
            {
                state.OnSubscribeExpired -= handler;
            }
        }

        /// <summary>
        /// Builds a minimal subscription whose raw data holds the given expiration date and a
        /// profile with no servers, serialized to JSON and then Base64-encoded from its UTF-8
        /// bytes.
        /// </summary>
        private static Subscription Subscription(DateTime expirationDate)
        {
            var profile = new Profile { Login = "l", Password = "p", SharedSecret = "s", Servers = new VpnServer[0] };
            return new Subscription
            {
                RawResult = new SubscriptionData
                {
                    ProductId = "vpn",
                    ExpirationDate = expirationDate,
                    Profile = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(profile.ToJson()))
                }
            };
        }
    }
}
