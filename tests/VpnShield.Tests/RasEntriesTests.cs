/*
 * Creates, dials, changes and deletes VPN profiles through VpnEntry and checks each change by
 * loading a fresh VpnEntries list by name. Each test uses its own profile name, and Dispose
 * deletes that profile if it still exists.
 */
using System;
using System.Threading;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Utility;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// VPN profiles and connections through the RAS wrapper, here on the stubs/win32 rasapi32 stand-in.
    /// </summary>
    public class RasEntriesTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps profiles from different tests apart, so one test's leftovers can't
        /// satisfy another's lookups.
        /// </summary>
        private readonly string _name = "VPN Shield " + Guid.NewGuid().ToString("N");

        public RasEntriesTests()
        {
            TestStorage.Use();
        }

        public void Dispose()
        {
            // Load gives null when no profile has the name, for example after
            // DeletedProfileIsNoLongerListed.
            var entry = Load();
            if (entry != null) entry.Delete();
        }

        [Fact]
        public void CreatedProfileIsListedWithItsServerAndStrategy()
        {
            Create(VpnStrategy.L2Tp);

            var entry = Load();
            Assert.NotEqual(Guid.Empty, entry.Id);
            Assert.Equal("127.0.0.1", entry.Address);
            Assert.Equal(VpnStrategy.L2Tp, entry.Strategy);
            Assert.Equal("psk", entry.Credential.SharedSecret);
        }

        [Fact]
        public void DialedProfileCountsItsDurationUntilHangUp()
        {
            Create(VpnStrategy.Pptp);
            var entry = Load();

            entry.Dial();
            Assert.True(Load().IsConnected());
            // After 1100 ms the first reading must be at least one second. The further 1000 ms
            // makes the second reading strictly larger; each reading is refreshed by
            // LoadConnectionStatistics.
            Thread.Sleep(1100);
            entry.LoadConnectionStatistics();
            var first = entry.ConnectionDuration;
            Thread.Sleep(1000);
            entry.LoadConnectionStatistics();
            Assert.True(first >= TimeSpan.FromSeconds(1) && entry.ConnectionDuration > first);

            entry.HangUp();
            Assert.False(Load().IsConnected());
        }

        [Fact]
        public void DeletedProfileIsNoLongerListed()
        {
            Create(VpnStrategy.Pptp);

            Load().Delete();

            Assert.Null(Load());
        }

        [Fact]
        public void StrategyChangeIsSaved()
        {
            Create(VpnStrategy.Pptp).UpdateStrategy(VpnStrategy.L2Tp);

            Assert.Equal(VpnStrategy.L2Tp, Load().Strategy);
        }

        [Fact]
        public void DialingAMissingProfileFailsWithTheWindowsCode()
        {
            // The profile was never created. The test expects the Windows code 623 as ErrorCode,
            // typed as VpnConnect.
            var ex = Assert.Throws<VsException>(() => new VpnEntry { Name = "Missing" }.Dial());

            Assert.Equal(623, ex.ErrorCode);
            Assert.Equal(VsErrorType.VpnConnect, ex.ErrorType);
        }

        private VpnEntry Create(VpnStrategy strategy)
        {
            var entry = new VpnEntry
                {
                    Name = _name,
                    Address = "127.0.0.1",
                    Strategy = strategy,
                    Device = new VpnDevice(strategy),
                    Credential = new VpnCredential { UserName = "user", Password = "secret", SharedSecret = "psk" },
                };
            entry.Create();
            return entry;
        }

        private VpnEntry Load()
        {
            // A new list loaded on each call reads the saved state, not what an earlier instance
            // holds.
            var entries = new VpnEntries();
            entries.Load();
            return entries.Get(_name);
        }
    }
}
