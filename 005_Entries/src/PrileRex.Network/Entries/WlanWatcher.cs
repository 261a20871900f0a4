using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Tells when the state of a Wi-Fi interface changes, by looking at the interfaces every two seconds.
    /// </summary>
    public class WlanWatcher
    {
        private const int Interval = 2000;

        private readonly Action<WlanInterface, WlanNotification> _callback;

        private readonly object _locker = new object();

        private Dictionary<Guid, WlanState> _states;

        private Timer _timer;

        public WlanWatcher(Action<WlanInterface, WlanNotification> callback)
        {
            _callback = callback;
        }

        public void Register()
        {
            lock (_locker)
            {
                if (_timer != null) return;
                _states = LoadInterfaces().ToDictionary(item => item.Id, item => item.State);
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
                var interfaces = LoadInterfaces();
                foreach (var item in interfaces)
                {
                    WlanState previous;
                    if (!_states.TryGetValue(item.Id, out previous) || previous != item.State)
                    {
                        _callback(item, new WlanNotification { InterfaceState = item.State });
                    }
                }

                _states = interfaces.ToDictionary(item => item.Id, item => item.State);
            }
            catch (Exception ex)
            {
                VsLogger.Error("WlanWatcher: {0}", ex);
            }
            finally
            {
                Monitor.Exit(_locker);
            }
        }

        private static WlanInterfaces LoadInterfaces()
        {
            var interfaces = new WlanInterfaces();
            interfaces.Load();
            return interfaces;
        }
    }
}
