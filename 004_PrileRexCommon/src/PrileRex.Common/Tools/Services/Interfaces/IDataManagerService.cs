/*
 * Contract for changing phonebook entries: create, delete, connect and disconnect by id, update
 * default entries, and raise begin and end events around work on an entry.
 */
using System;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;

namespace PrileRex.Common.Tools.Services.Interfaces
{
    public interface IDataManagerService
    {
        event EventHandler<WorkActionEventArgs> OnBeginWorkAction;

        event EventHandler<WorkActionEventArgs> OnEndWorkAction;

        ProcessingEntries.ProcessingEntries ProcessingEntries { get; }

        void RegisterService();

        void UnregisterService();

        void CreateDefaultEntryIfNeeded();

        void DeleteDefaultEntries();

        /// <summary>
        /// The Try methods report success as a bool; create also hands back the entry.
        /// </summary>
        bool TryCreateEntry(VpnServer server, out VpnEntry entry);

        bool TryDeleteEntry(Guid entryId);

        /// <summary>
        /// By default it waits 0 before the attempt and 1000 after.
        /// </summary>
        bool TryConnectEntry(Guid entryId, bool reconnect, int sleepBefore = 0, int sleepAfter = 1000);

        bool TryDisconnectEntry(Guid entryId, int sleepAfter = 1000);

        void UpdateDefaultEntriesStrategy(VpnStrategy strategy);

        void UpdateDefaultEntriesCacheCredentials();
    }
}
