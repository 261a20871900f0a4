/*
 * Read-only view of network, entry and subscription state: the current Wi-Fi network, the full,
 * defined and custom entry sets with a chosen entry for each, and the subscription's profile,
 * servers, product and message.
 */
using System;
using PrileRex.Common.Entries;
using PrileRex.Common.Models;
using PrileRex.Common.Models.ApiServer.Results;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IDataService
    {
        WlanNetwork Network { get; }

        bool IsNetworkAvailable { get; }

        bool IsNetworkSecure { get; }

        VpnEntries Entries { get; }

        VpnEntry SelectedEntry { get; }

        VpnEntries DefinedEntries { get; }

        VpnEntry DefinedEntry { get; }

        VpnEntries CustomEntries { get; }

        VpnEntry CustomEntry { get; }

        bool HasSubscribe { get; }

        Subscription GetSubscribe();

        Profile GetSubscribeProfile();

        /// <summary>
        /// Analytics treats a null result as no servers.
        /// </summary>
        VpnServer[] GetSubscribeServers();

        Product GetSubscribeProduct();

        MessageData GetSubscribeMessage();

        VpnServer OptimalServer { get; }

        VpnEntryInfo GetCachedEntry(Guid entryId);

        void ResetInterfaces();

        void ResetEntries();
    }
}
