using System;
using System.Threading;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Takes a snapshot at a fixed interval and reports what changed since the last one.
    /// </summary>
    public abstract class PollingWatcher<TSnapshot>
    {
        private readonly int _interval;

        private readonly object _locker = new object();

        private TSnapshot _snapshot;

        private Timer _timer;

        protected PollingWatcher(int interval)
        {
            _interval = interval;
        }

        public void Register()
        {
            lock (_locker)
            {
                if (_timer != null) return;
                _snapshot = Load();
                _timer = new Timer(OnTick, null, _interval, _interval);
            }
        }

        public void Unregister()
        {
            var timer = Interlocked.Exchange(ref _timer, null);
            if (timer != null) timer.Dispose();
        }

        /// <summary>
        /// Takes the current snapshot.
        /// </summary>
        protected abstract TSnapshot Load();

        /// <summary>
        /// Reports what changed from the previous snapshot to the current one.
        /// </summary>
        protected abstract void Report(TSnapshot previous, TSnapshot current);

        private void OnTick(object state)
        {
            if (!Monitor.TryEnter(_locker)) return;
            try
            {
                var current = Load();
                Report(_snapshot, current);
                _snapshot = current;
            }
            catch (Exception ex)
            {
                VsLogger.Error("{0}: {1}", GetType().Name, ex);
            }
            finally
            {
                Monitor.Exit(_locker);
            }
        }
    }
}
