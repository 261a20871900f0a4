/*
 * Reports to the analytics client an alive event tagged with the UI language and, for each
 * subscription server, a ping event with its round-trip time. Dimensions are set on the shared
 * client just before each event so that the event carries them. Failed pings of single servers and
 * a failed external-address lookup are logged as warnings, not thrown.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using CSharpAnalytics;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// The program's analytics: what it reports through the analytics client.
    /// </summary>
    public static class Analytics
    {
        /// <summary>
        /// Indexes of the custom dimensions.
        /// </summary>
        public static class CustomDimensions
        {
            public const int VPN_SERVER_CODE = 1;
            public const int CONNECTION_PROTOCOL = 2;
            public const int EVENT_REASON = 3;
            public const int LANGUAGE = 4;
            public const int PARAM_VPN_SERVER_IP = 5;
        }

        /// <summary>
        /// Tells the analytics that the program is alive.
        /// </summary>
        public static void CheckAlivePing()
        {
            // Set before TrackEvent so the event carries the current UI culture name, e.g. en-US.
            AutoMeasurement.Client.SetCustomDimension(CustomDimensions.LANGUAGE, GetLocale());
            AutoMeasurement.Client.TrackEvent("ALIVE", "application");
        }

        /// <summary>
        /// Pings each server of the subscription and reports its round trip.
        /// </summary>
        public static void PingAllHosts()
        {
            var data = VsServicesLocator.GetService<IDataService>();
            if (!data.HasSubscribe)
            {
                return;
            }

            // A null server list is treated as empty, so no ping event is sent.
            foreach (var server in data.GetSubscribeServers() ?? Enumerable.Empty<Models.ApiServer.Results.VpnServer>())
            {
                try
                {
                    using (var ping = new Ping())
                    {
                        // Waits at most 1000 ms per server; a timed-out or unreachable host gives
                        // a non-success status rather than an exception.
                        var reply = ping.Send(server.Address, 1000);
                        AutoMeasurement.Client.SetCustomDimension(CustomDimensions.VPN_SERVER_CODE, server.Address);
                        // Metric 1 gets the round trip in ms, or -1 on any non-success status.
                        AutoMeasurement.Client.SetCustomMetric(1, reply.Status == IPStatus.Success ? reply.RoundtripTime : -1);
                        AutoMeasurement.Client.TrackEvent("PING", "connection");
                    }
                }
                catch (Exception ex)
                {
                    // An exception, e.g. from an unresolvable address, skips only this server.
                    VsLogger.Warning("Analytics.PingAllHosts: {0} {1}", server.Address, ex.Message);
                }
            }
        }

        public static string GetLocale()
        {
            return CultureInfo.CurrentUICulture.Name;
        }

        /// <summary>
        /// Gets the address that the account server sees.
        /// </summary>
        public static string GetExternalIp()
        {
            try
            {
                var ipData = VsServicesLocator.GetService<IPrileRexApiService>().GetIpData();
                // Null when the service returns no data, and also when the call throws.
                return ipData == null ? null : ipData.ExternalIp;
            }
            catch (Exception ex)
            {
                VsLogger.Warning("Analytics.GetExternalIp: {0}", ex.Message);
                return null;
            }
        }
    }
}
