/*
 * Exercises the rules behind the tray menu through the program's services. These cover the split
 * of VPN entries into defined and custom ones, the locking of an entry while it connects, the
 * choice of optimal server by the current culture, the watching and statistics of a connect and
 * disconnect, and the context menu built from a subscription. Subscriptions are posted to the
 * account API server and loaded through the API service, while entries are created directly with
 * VpnEntry. The class shares the "ApiServer" collection with UiTests. Dispose clears entries,
 * default entries, the default VPN and the stored profile, so no test inherits another's
 * subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.ProcessingEntries;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Controls.Common;
using PrileRex.Controls.Interface;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// The rules the tray menu rests on, through the program's services, with profiles in the RAS stand-in and
    /// subscriptions set on the account API stand-in.
    /// </summary>
    [Collection("ApiServer")]
    public class TrayTests : IDisposable
    {
        /// <summary>
        /// Makes the services anew, on the calling thread, as a program start does.
        /// </summary>
        private sealed class Services : VsServicesLocator
        {
            /// <summary>
            /// Exposes the locator's Initialize, so services can be rebuilt on whichever thread
            /// calls Restart.
            /// </summary>
            public static void Restart()
            {
                Initialize();
            }
        }

        /// <summary>
        /// An IMainForm whose members do nothing, so the context menu can be built without any main
        /// window.
        /// </summary>
        private sealed class NoForm : IMainForm
        {
            public void Show(int tabIndex, string action = null)
            {
            }

            public void ShowStartNotification()
            {
            }
        }

        private readonly ApiServerFixture _server;
        /// <summary>
        /// Each test instance gets its own login: "t" plus ten hex digits, eleven characters in
        /// all. Registrations therefore never collide on the shared server.
        /// </summary>
        private readonly string _login = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);

        public TrayTests(ApiServerFixture server)
        {
            TestStorage.Use();
            _server = server;
        }

        private static ISettingsService Settings { get { return VsServicesLocator.GetService<ISettingsService>(); } }

        private static IDataService Data { get { return VsServicesLocator.GetService<IDataService>(); } }

        private static IDataManagerService DataManager { get { return VsServicesLocator.GetService<IDataManagerService>(); } }

        /// <summary>
        /// After each test, the entry cache is cleared, default entries are deleted, the default
        /// VPN is set to Guid.Empty and the stored profile is dropped, and all of this is saved.
        /// </summary>
        public void Dispose()
        {
            Data.ResetEntries();
            DataManager.DeleteDefaultEntries();
            Settings.DefineDefaultVpn(Guid.Empty);
            Settings.DefaultProfile = null;
            Settings.Save();
        }

        [Fact]
        public void EntriesCountAsDefinedOrCustomAndConnected()
        {
            // Both entries are created in the RAS store; only the first is then marked as defined.
            var defined = Create();
            var custom = Create();
            try
            {
                Settings.AddDefinedVpn(defined.Id);
                custom.Dial();
                // The entries are reread after the dial and the defined mark, so the lists below
                // must reflect both.
                Data.ResetEntries();

                Assert.Contains(defined.Id, Data.DefinedEntries.Select(item => item.Id));
                Assert.DoesNotContain(custom.Id, Data.DefinedEntries.Select(item => item.Id));
                Assert.Contains(custom.Id, Data.CustomEntries.Select(item => item.Id));
                // The dialled custom entry must make both the full list and the custom list report
                // a connection; the defined list holds only the undialled entry and must not.
                Assert.True(Data.Entries.HasConnected());
                Assert.True(Data.CustomEntries.HasConnected());
                Assert.False(Data.DefinedEntries.HasConnected());
            }
            finally
            {
                // The custom entry is still connected, so it is hung up before both entries are
                // deleted.
                custom.HangUp();
                custom.Delete();
                defined.Delete();
            }
        }

        [Fact]
        public void AnEntryIsLockedWhileItConnects()
        {
            var entry = Create();
            try
            {
                Data.ResetEntries();
                // The connect runs on a worker task so the test can watch the entry while it is
                // being processed.
                var connect = Task.Run(() => DataManager.TryConnectEntry(entry.Id, false, 1500, 0));

                // Within one second the entry must appear in ProcessingEntries marked Connecting.
                Assert.True(SpinWait.SpinUntil(() => DataManager.ProcessingEntries.Contains(entry.Id, ProcessingEntryType.Connecting), 1000));

                // a disconnect asked meanwhile waits for the connect, while the tray still reads the entries
                var disconnect = Task.Run(() => DataManager.TryDisconnectEntry(entry.Id, 0));
                // The disconnect must show as Disconnecting while the connect task has not yet
                // finished.
                Assert.True(SpinWait.SpinUntil(() => DataManager.ProcessingEntries.Contains(entry.Id, ProcessingEntryType.Disconnecting), 1000));
                Assert.False(connect.IsCompleted);
                // Result blocks until the connect ends; its Connecting mark must then be gone, and
                // the waiting disconnect must succeed.
                Assert.True(connect.Result);
                Assert.False(DataManager.ProcessingEntries.Contains(entry.Id, ProcessingEntryType.Connecting));
                Assert.True(disconnect.Result);
            }
            finally
            {
                entry.Delete();
            }
        }

        [Fact]
        public void TheOptimalServerIsTheRegionsOwnElseTheNearestHub()
        {
            // Four servers, one per region; which one counts as optimal depends only on the thread
            // culture set in OptimalServerIn.
            Subscribe("US", "HK", "DE", "FR");

            // A culture whose region has its own server gets that server (fr-FR gives FR). Other
            // cultures fall to a hub: en-CA to US, ja-JP to HK, pl-PL to DE.
            Assert.Equal("FR", OptimalServerIn("fr-FR"));
            Assert.Equal("US", OptimalServerIn("en-CA"));
            Assert.Equal("HK", OptimalServerIn("ja-JP"));
            Assert.Equal("DE", OptimalServerIn("pl-PL"));
        }

        [Fact]
        public void ConnectThenDisconnectIsWatchedAndCounted()
        {
            // The watcher service keeps its watcher per thread: made, registered and left on one thread.
            OnOwnThread(() =>
            {
                // Services are rebuilt on this thread before the watcher is fetched and registered
                // here.
                Services.Restart();
                var watcher = VsServicesLocator.GetService<IVpnWatcherService>();
                // Each state change, possibly raised from another thread, is queued as the state
                // and the entry name joined by a space, for Take to wait on.
                var states = new BlockingCollection<string>();
                EventHandler<VpnConnectionStateChangedArgs> handler = (sender, args) => states.Add(args.State + " " + args.Entry.Name);
                watcher.RegisterService();
                watcher.OnStateChanged += handler;
                try
                {
                    Subscribe("IS");
                    VpnEntry entry;
                    // One region gives exactly one subscribed server, so Single finds it and an
                    // entry is created from it.
                    Assert.True(DataManager.TryCreateEntry(Data.GetSubscribeServers().Single(), out entry));

                    Assert.True(DataManager.TryConnectEntry(entry.Id, false, 0, 0));
                    Assert.Equal("Connected VPN Shield Iceland", Take(states));
                    // The connect must have written a statistics record whose event is
                    // VPN_CONNECTION.
                    Assert.Equal("VPN_CONNECTION", LastStatistics(entry).Event);
                    Data.ResetEntries();
                    var connected = Data.Entries.Get(entry.Id);
                    connected.LoadConnectionStatistics();
                    // The duration is read twice, 1.1 seconds apart; the second reading must be
                    // longer, showing the connection time is recomputed on each load.
                    var duration = connected.ConnectionDuration;
                    Thread.Sleep(1100);
                    connected.LoadConnectionStatistics();
                    Assert.True(connected.ConnectionDuration > duration);

                    Assert.True(DataManager.TryDisconnectEntry(entry.Id, 0));
                    Assert.Equal("Disconnected VPN Shield Iceland", Take(states));
                    // After the disconnect, the newest record for the entry carries the combined
                    // connected/disconnected event and an end date.
                    Assert.Equal("VPN_CONNECTED/VPN_DISCONNECTED", LastStatistics(entry).Event);
                    Assert.NotNull(LastStatistics(entry).EndDate);
                }
                finally
                {
                    // The handler is detached and the watcher unregistered on the same thread that
                    // registered it.
                    watcher.OnStateChanged -= handler;
                    watcher.UnregisterService();
                }
            });
        }

        [Fact]
        public void TheMenuListsTheSubscriptionsServersAndItsMessage()
        {
            // The message has a type, title, text and link. The title must become a menu item
            // whose first dropdown item is the text.
            SubscribeWithMessage("{\"type\":1,\"title\":\"Renew soon\",\"text\":\"Your plan ends in 3 days.\",\"link\":\"http://127.0.0.1/renew\"}", "NO", "IS");

            using (var menu = new NotificationIconContextMenu(new NoForm()))
            {
                menu.UpdateMenu();

                var items = menu.Items.OfType<ToolStripMenuItem>().ToArray();
                var countries = items.Single(item => item.Text == Strings.SelectCountry).DropDownItems.Cast<ToolStripItem>();
                // Countries must appear as Iceland then Norway, the reverse of the order the
                // regions were given in.
                Assert.Equal(new[] { "Iceland", "Norway" }, countries.Select(item => item.Text));
                var message = items.Single(item => item.Text == "Renew soon");
                Assert.Equal("Your plan ends in 3 days.", message.DropDownItems[0].Text);
            }
        }

        private void Subscribe(params string[] regions)
        {
            SubscribeWithMessage(null, regions);
        }

        /// <summary>
        /// Sets a subscription with one server per region (127.0.0.x), and its message (JSON) when one is given, on the
        /// API stand-in and loads it as the program does; then ends the session, so that no background check of the
        /// services replaces it.
        /// </summary>
        private void SubscribeWithMessage(string message, params string[] regions)
        {
            Error error = null;
            var api = VsServicesLocator.GetService<IPrileRexApiService>();
            // Registers a new account under this instance's login, with a fixed password and an
            // email derived from the login.
            Assert.True(api.Register(_login, "pw1", _login + "@example.com", ref error));
            // Each region becomes a server whose last address octet is 20 plus its index, so the
            // first region takes 20 and the second 21, all with the L2Tp strategy.
            var servers = regions.Select((region, i) => "{\"address\":\"127.0.0." + (20 + i) + "\",\"region\":\"" + region + "\",\"strategies\":\"L2Tp\"}");
            // The test endpoint receives the login, a 30-day length and the servers, plus a
            // message field only when a message is given.
            _server.Post("test/subscription", "{\"login\":\"" + _login + "\",\"days\":30,\"servers\":[" + string.Join(",", servers) + "]" +
                (message == null ? string.Empty : ",\"message\":" + message) + "}");
            Assert.True(api.Subscribe(ref error));
            Settings.AccSessionId = null;
            Settings.Save();
        }

        private static string OptimalServerIn(string culture)
        {
            // Switches the thread culture and clears cached culture data so region lookups see the
            // new culture. Finally restores the previous culture even if the read throws.
            var thread = Thread.CurrentThread;
            var before = thread.CurrentCulture;
            thread.CurrentCulture = new CultureInfo(culture);
            thread.CurrentCulture.ClearCachedData();
            try
            {
                return Data.OptimalServer.RegionName;
            }
            finally
            {
                thread.CurrentCulture = before;
                before.ClearCachedData();
            }
        }

        private static Statistics LastStatistics(VpnEntry entry)
        {
            // Returns the last matching record, so the most recently listed one for this entry
            // wins; Last throws when none match.
            return VsServicesLocator.GetService<IStatisticsService>().GetStatistics().Last(item => item.Info.Name == entry.ToString());
        }

        private static string Take(BlockingCollection<string> states)
        {
            string state;
            // Fails the test if no state arrives within five seconds.
            Assert.True(states.TryTake(out state, 5000));
            return state;
        }

        /// <summary>
        /// Runs body on a new thread and waits for it to finish. Any exception is rethrown on the
        /// caller with its original stack trace through ExceptionDispatchInfo.
        /// </summary>
        private static void OnOwnThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Creates a PPTP entry with a unique name in the RAS store, then loads it back before
        /// returning it.
        /// </summary>
        private static VpnEntry Create()
        {
            var entry = new VpnEntry
                {
                    Name = "Tray " + Guid.NewGuid().ToString("N"),
                    Address = "127.0.0.9",
                    Strategy = VpnStrategy.Pptp,
                    Device = new VpnDevice(VpnStrategy.Pptp),
                    Credential = new VpnCredential { UserName = "user", Password = "secret", SharedSecret = "psk" },
                };
            entry.Create();
            entry.Load();
            return entry;
        }
    }
}
