/*
 * Writes a wlan.txt with one interface and two networks, loads it through WlanInterfaces and
 * checks which network and security flag the optimal-interface and optimal-network choice returns.
 */
using System.IO;
using PrileRex.Common.Entries;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// Wi-Fi through the WLAN wrapper, here on the stubs/win32 wlanapi stand-in and its wlan.txt.
    /// </summary>
    public class WlanInterfacesTests
    {
        [Fact]
        public void ConnectedNetworkIsFoundWithItsSecurity()
        {
            var file = Path.Combine(TestStorage.Use(), "wlan.txt");
            // The two network lines differ only in their two numeric fields and their names, and
            // the expected name contains spaces, so the full name after the numbers must be kept.
            File.WriteAllLines(file, new[]
                {
                    "interface 0b5a1c2e-3d4f-4a5b-8c6d-7e8f90a1b2c3 Wireless Adapter",
                    "network 1 0 Neighbours",
                    "network 0 1 Cafe Free WiFi",
                });
            // The finally block removes wlan.txt even when an assertion fails, so no other test
            // reads this file.
            try
            {
                var interfaces = new WlanInterfaces();
                interfaces.Load();

                var network = interfaces.FindOptimalInterface().FindOptimalNetwork();

                Assert.Equal("Cafe Free WiFi", network.Ssid);
                Assert.False(network.Security);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
