using System;

namespace PrileRex.Common.Tools.ProcessingEntries
{
    /// <summary>
    /// The work an entry is locked for; callers name one work under several names.
    /// </summary>
    [Flags]
    public enum ProcessingEntryType
    {
        Unknown = 0,
        Connect = 1,
        Connecting = Connect,
        ConnectEntry = Connect,
        Disconnect = 2,
        Disconnecting = Disconnect,
        DisconnectEntry = Disconnect,
        DeleteProfile = 4,
        UpdateEntryConfiguration = 8
    }
}
