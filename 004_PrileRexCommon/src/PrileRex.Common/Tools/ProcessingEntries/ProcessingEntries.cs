/*
 * Tracks processing entries by id and serializes work on each id. Lock finds or creates the entry
 * for an id, marks it active with a type, then blocks on that entry's own monitor. Unlock clears
 * the state and releases that monitor. The query members see only active entries. They match types
 * by bitwise AND, so a combined mask matches an entry of any of its types. Locker is static, so
 * one lock guards the lists of all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using PrileRex.Common.Tools.Extensions.System.Collections.Generic;

namespace PrileRex.Common.Tools.ProcessingEntries
{
    public class ProcessingEntries
    {
        #region Fields

        /// <summary>
        /// Static field, so every ProcessingEntries instance contends on this one object.
        /// </summary>
        private static readonly object Locker = new object();

        // ReSharper disable once InconsistentNaming
        private readonly List<ProcessingEntry> _entries;
        #endregion

        #region Constructor

        public ProcessingEntries()
        {
            _entries = new List<ProcessingEntry>();
        }

        #endregion

        #region Properties

        public bool HasConnecting
        {
            get
            {
                lock (Locker)
                {
                    return _entries.Contains(item => item.Active && item.Type == ProcessingEntryType.Connect);
                }
            }
        }

        public bool HasDisconnecting
        {
            get
            {
                lock (Locker)
                {
                    return _entries.Contains(item => item.Active && item.Type == ProcessingEntryType.Disconnect);
                }
            }
        }

        public bool HasProcessing
        {
            get
            {
                lock (Locker)
                {
                    return _entries.Contains(item => item.Active);
                }
            }
        }

        #endregion

        #region Methods

        #region Access

        /// <summary>
        /// Needs both the id and an overlapping type. An active entry for the id with a different
        /// type yields false.
        /// </summary>
        public bool Contains(Guid id, ProcessingEntryType type)
        {
            lock (Locker)
            {
                return _entries.Contains(item => item.Active 
                                                && item.Id == id 
                                                && (item.Type & type) > 0);
            }
        }

        public ProcessingEntry GetFirstEntry(ProcessingEntryType type)
        {
            lock (Locker)
            {
                return _entries.FirstOrDefault(item => item.Active && (item.Type & type) > 0);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        public ProcessingEntry[] GetEntries(ProcessingEntryType type)
        {
            lock (Locker)
            {
                return _entries.Where(item => item.Active && (item.Type & type) > 0).ToArray();
            }
        }

        #endregion

        #region State

        /// <summary>
        /// Entries are added once per distinct id and are never removed from the list. Later calls
        /// for that id reuse the same entry and monitor.
        /// </summary>
        public void Lock(Guid id, ProcessingEntryType type)
        {
            ProcessingEntry entry;
            lock (Locker)
            {
                if (!_entries.Contains(item => item.Id == id))
                {
                    _entries.Add(new ProcessingEntry(id));
                }

                entry = _entries.First(item => item.Id == id);

                // The state is set before the monitor is acquired. A second caller waiting on the
                // same id has therefore already replaced the active type seen by the queries.
                entry.UpdateState(true, type);
            }

            // Waits for the entry's current holder outside the list's lock, so that it can still read and unlock.
            var lockTaken = false;
            Monitor.Enter(entry.SyncRootObject, ref lockTaken);
        }

        /// <summary>
        /// Must run on the thread that called Lock for this id, because Monitor.Exit throws for a
        /// thread that does not own the monitor. First throws if the id was never locked.
        /// </summary>
        public void Unlock(Guid id)
        {
            lock (Locker)
            {
                var entry = _entries.First(item => item.Id == id);

                entry.UpdateState(false, ProcessingEntryType.Unknown);

                Monitor.Exit(entry.SyncRootObject);
            }
        }

        #endregion

        #endregion
    }
}
