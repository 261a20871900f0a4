/*
 * Tracks one entry's work: whether it is active, which work it is, and a lock object created once
 * per entry for callers to synchronise on.
 */
using System;

namespace PrileRex.Common.Tools.ProcessingEntries
{
    /// <summary>
    /// An entry that a work is running on.
    /// </summary>
    public class ProcessingEntry
    {
        public ProcessingEntry(Guid id)
        {
            Id = id;
            SyncRootObject = new object();
        }

        public Guid Id { get; private set; }

        public bool Active { get; private set; }

        public ProcessingEntryType Type { get; private set; }

        public object SyncRootObject { get; private set; }

        /// <summary>
        /// Sets both values together without locking.
        /// </summary>
        public void UpdateState(bool active, ProcessingEntryType type)
        {
            Active = active;
            Type = type;
        }
    }
}
