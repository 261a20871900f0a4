using System;

namespace PrileRex.Common.Models.EventsArgs
{
    /// <summary>
    /// Work on an entry begins or ends; listeners name the same work under other names.
    /// </summary>
    public enum WorkActionType
    {
        Connecting,
        Connected,
        Disconnecting,
        Disconnected,
        ConnectEntryStart = Connecting,
        ConnectEntryFinish = Connected,
        DisconnectEntryStart = Disconnecting,
        DisconnectEntryFinish = Disconnected
    }

    public class WorkActionEventArgs : EventArgs
    {
        public WorkActionEventArgs(WorkActionType type, Guid entryId)
        {
            Type = type;
            EntryId = entryId;
        }

        public WorkActionType Type { get; private set; }

        public Guid EntryId { get; private set; }
    }
}
