/*
 * Declares a statistics sink: failures and connect begin and end per VpnEntry, login and subscribe
 * events per server host with a log message, and GetStatistics to read back Statistics records.
 */
using System;
using PrileRex.Common.Entries;
using PrileRex.Common.Models.ApiServer;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IStatisticsService
    {
        void RegisterService();

        void UnregisterService();

        void AddFail(Exception exception, VpnEntry entry);

        void BeginConnect(VpnEntry entry);

        void EndConnect(VpnEntry entry);

        void LoginSucceded(string serverHost, string logMessage);

        void LoginFailed(string serverHost, string logMessage);

        void Subscribe(string serverHost, string logMessage);

        Statistics[] GetStatistics();
    }
}
