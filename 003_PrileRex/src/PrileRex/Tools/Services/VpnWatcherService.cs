/*
 * Connects a VPN watcher to subscribers. The watcher is built with FireStateChanged as its
 * callback, RegisterService and UnregisterService start and stop it, and each reported state with
 * its entry is raised as OnStateChanged. Subscriptions use the same compare-and-swap loop as the
 * other services.
 */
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
        /// <summary>
        /// ThreadStatic gives each thread its own watcher. The constructor creates one only for the
        /// constructing thread, so Register and Unregister must run on that thread to find it.
        /// </summary>
        [ThreadStatic]
        private static VpnWatcher _watcher;

        private event EventHandler<VpnConnectionStateChangedArgs> _OnStateChanged;

        public event EventHandler<VpnConnectionStateChangedArgs> OnStateChanged
        {
            add
            {
                var current = _OnStateChanged;
                EventHandler<VpnConnectionStateChangedArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<VpnConnectionStateChangedArgs>)Delegate.Combine(comparand, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _OnStateChanged, updated, comparand);
                } while(current != comparand);
            }
            remove
            {
                var current = _OnStateChanged;
                EventHandler<VpnConnectionStateChangedArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<VpnConnectionStateChangedArgs>)Delegate.Remove(comparand, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _OnStateChanged, updated, comparand);
                } while(current != comparand);
            }
        }

        private VpnWatcherService()
        {
            // A second construction on the same thread reuses the existing watcher, which keeps
            // calling back into the first instance.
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

        /// <summary>
        /// Snapshots the handler and invokes it synchronously on whatever thread the watcher calls
        /// back on.
        /// </summary>
        private void FireStateChanged(VpnState state, VpnEntry entry)
        {
            var handler = _OnStateChanged;
            if(handler != null)
                handler(this, new VpnConnectionStateChangedArgs(state, entry));
        }
    }
}
