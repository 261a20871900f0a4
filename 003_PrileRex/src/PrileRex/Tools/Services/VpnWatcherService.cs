using System;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using VpnEntry = PrileRex.Common.Entries.VpnEntry;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(IVpnWatcherService), typeof(VpnWatcherService))]
    public class VpnWatcherService : IVpnWatcherService
    {
        [ThreadStatic]
        private static VpnWatcher _watcher;

        private event EventHandler<VpnConnectionStateChangedArgs> _OnStateChanged;

        public event EventHandler<VpnConnectionStateChangedArgs> OnStateChanged
        {
            add
            {
                var threadSafeState = _OnStateChanged;
                EventHandler<VpnConnectionStateChangedArgs> comparand, value2;
                do
                {
                    comparand = threadSafeState;
                    value2 = (EventHandler<VpnConnectionStateChangedArgs>)Delegate.Combine(comparand, value);
                    threadSafeState = System.Threading.Interlocked.CompareExchange(ref _OnStateChanged, value2, comparand);
                } while(threadSafeState != comparand);
            }
            remove
            {
                var threadSafeState = _OnStateChanged;
                EventHandler<VpnConnectionStateChangedArgs> comparand, value2;
                do
                {
                    comparand = threadSafeState;
                    value2 = (EventHandler<VpnConnectionStateChangedArgs>)Delegate.Remove(comparand, value);
                    threadSafeState = System.Threading.Interlocked.CompareExchange(ref _OnStateChanged, value2, comparand);
                } while(threadSafeState != comparand);
            }
        }

        private VpnWatcherService()
        {
            if(_watcher == null)
                _watcher = new VpnWatcher(FireStateChanged);
        }

        void IVpnWatcherService.RegisterService()
        {
            _watcher.Register();
        }

        void IVpnWatcherService.UnregisterService()
        {
            _watcher.Unregister();
        }

        private void FireStateChanged(VpnState state, VpnEntry entry)
        {
            var handler = _OnStateChanged;
            if(handler != null)
                handler(this, new VpnConnectionStateChangedArgs(state, entry));
        }
    }
}
