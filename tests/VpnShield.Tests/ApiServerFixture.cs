using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// Runs the account API stand-in (stubs/api-server) on the port of the tests' appSettings ApiServerAddress,
    /// for the tests' own calls that set a subscription or a message, and stops it at the end.
    /// </summary>
    public sealed class ApiServerFixture : IDisposable
    {
        private readonly Process _server;

        public ApiServerFixture()
        {
            Address = new Uri(ConfigurationManager.AppSettings["ApiServerAddress"]);
            var dir = Path.GetDirectoryName(typeof(ApiServerFixture).Assembly.Location);
            var exe = Path.GetFullPath(Path.Combine(dir, "../../../../stubs/api-server/bin/Debug/VpnShieldApiStandIn.exe"));
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Address.Port) { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine(); // it prints one line once listening
        }

        public Uri Address { get; private set; }

        /// <summary>
        /// POSTs a JSON body to one of the stand-in's test calls (e.g. "test/subscription").
        /// </summary>
        public void Post(string call, string json)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                web.UploadString(new Uri(Address, call), json);
            }
        }

        public void Dispose()
        {
            _server.Kill();
            _server.WaitForExit();
        }
    }

    [CollectionDefinition("ApiServer")]
    public class ApiServerCollection : ICollectionFixture<ApiServerFixture>
    {
    }
}
