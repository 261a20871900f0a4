using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Wel;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Tells when a RAS connection comes up or goes away, by looking at the connections every second.
    /// </summary>
    public class VpnWatcher
    {
        private const int Interval = 1000;

        private readonly Action<VpnState, VpnEntry> _callback;

        private readonly object _locker = new object();

        private Dictionary<Guid, VpnEntry> _connected;

        private Timer _timer;

        public VpnWatcher(Action<VpnState, VpnEntry> callback)
        {
            _callback = callback;
        }

        public void Register()
        {
            lock (_locker)
            {
                if (_timer != null) return;
                _connected = LoadConnected();
                _timer = new Timer(OnTick, null, Interval, Interval);
            }
        }

        public void Unregister()
        {
            var timer = Interlocked.Exchange(ref _timer, null);
            if (timer != null) timer.Dispose();
        }

        private void OnTick(object state)
        {
            if (!Monitor.TryEnter(_locker)) return;
            try
            {
                var connected = LoadConnected();
                foreach (var item in connected.Where(item => !_connected.ContainsKey(item.Key)))
                {
                    _callback(VpnState.Connected, item.Value);
                }

                foreach (var item in _connected.Where(item => !connected.ContainsKey(item.Key)))
                {
                    _callback(VpnState.Disconnected, item.Value);
                }

                _connected = connected;
            }
            catch (Exception ex)
            {
                VsLogger.Error("VpnWatcher: {0}", ex);
            }
            finally
            {
                Monitor.Exit(_locker);
            }
        }

        private static Dictionary<Guid, VpnEntry> LoadConnected()
        {
            var entries = new VpnEntries();
            entries.LoadState();
            return entries.ToDictionary(item => item.Id);
        }
    }
}
