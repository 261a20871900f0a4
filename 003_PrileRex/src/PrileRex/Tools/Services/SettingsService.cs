/*
 * Wraps a static settings object that is loaded when the service is constructed, and exposes its
 * values as properties. Each setter or method that really changes a value sets a dirty flag, and
 * Save writes to storage only while that flag is set. RegisterService first syncs the logon task
 * with StartAutomatically. It then reconciles the stored VPN profile ids with the entries from the
 * data service: it prunes ids with no entry, adds entries whose names match subscription regions,
 * and clears custom and default ids that no longer point anywhere, then saves. A few changes raise
 * OnPropertyChanged on a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using PrileRex.Common;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Extensions.System.Collections.Generic;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using VsApplicationSettings = PrileRex.Common.VsApplicationSettings;
using VpnEntry = PrileRex.Common.Entries.VpnEntry;
using VpnEntries = PrileRex.Common.Entries.VpnEntries;
using VpnServer = PrileRex.Common.Models.ApiServer.Results.VpnServer;
using VpnServerExt = PrileRex.Common.Models.ApiServer.Results.VpnServerExt;
using VpnStrategy = PrileRex.Common.Entries.Enums.VpnStrategy;
using VpnStrategyUi = PrileRex.Common.Entries.Enums.VpnStrategyUi;
using ApplicationLogOnTask = VpnShield.TaskScheduler.ApplicationLogOnTask;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(ISettingsService), typeof(SettingsService))]
    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// Set whenever a value in Raw actually changes; only Save clears it, and only after
        /// writing.
        /// </summary>
        private bool IsDirty { get; set; }

        /// <summary>
        /// Static, so all instances share it; each construction replaces it with a freshly loaded
        /// object.
        /// </summary>
        private static VsApplicationSettings Raw { get; set; }

        private event EventHandler<PropertyChangedEventArgs> _OnPropertyChanged;
        /// <summary>
        /// The add and remove accessors use compare-and-swap loops. If another thread replaced the
        /// delegate between the read and the exchange, CompareExchange returns that newer delegate
        /// and the loop retries with it, so concurrent subscribers do not overwrite each other.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> OnPropertyChanged
        {
            add
            {
                var current = _OnPropertyChanged;
                EventHandler<PropertyChangedEventArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<PropertyChangedEventArgs>) Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnPropertyChanged, updated, comparand);
                }
                while (current != comparand);
            }
            remove
            {
                var current = _OnPropertyChanged;
                EventHandler<PropertyChangedEventArgs> comparand, updated;
                do
                {
                    comparand = current;
                    updated = (EventHandler<PropertyChangedEventArgs>) Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange(ref _OnPropertyChanged, updated, comparand);
                }
                while (current != comparand);
            }
        }

        /// <summary>
        /// Takes a snapshot of the handler so an unsubscribe in between cannot null it. Handlers
        /// then run later on a thread-pool thread, so the setter returns before they run. The catch
        /// covers only the queueing call, not exceptions thrown by handlers.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            var handler = _OnPropertyChanged;
            if(handler == null)
                return;

            try
            {
                ThreadPool.QueueUserWorkItem(state => handler(this, new PropertyChangedEventArgs(property)));
            }
            catch(Exception ex)
            {
                VsLogger.Warning("SettingsService.FirePropertyChanged: {0}", ex);
            }
        }

        /// <summary>
        /// Loads stored settings immediately, so every getter reads persisted values from the
        /// start.
        /// </summary>
        private SettingsService()
        {
            Raw = new VsApplicationSettings();
            Raw.Load();
        }

        void ISettingsService.RegisterService()
        {
            try
            {
                // Keeps the logon task in line with StartAutomatically; a failure here is only
                // written to debug output, and profile reconciliation still runs.
                using(var task = new ApplicationLogOnTask())
                {
                    if(Raw.StartAutomatically)
                        task.Add();
                    else
                        task.Remove();
                }
            }
            catch(Exception)
            {
                Debug.WriteLine("Exception in ISettingsService.RegisterService()");
            }

            var entries = Data.Entries;
            // Pruning is skipped when there are no entries, so an empty list leaves the stored ids
            // untouched.
            if(entries.Count > 0)
            {
                // GetDefinedVpnIds returns a copy, which is why removing from CreatedVpnProfileIds
                // inside this loop is allowed.
                foreach (var id in GetDefinedVpnIds())
                {
                    if (entries.Contains(item => item.Id == id))
                        continue;

                    if(Raw.CreatedVpnProfileIds.Remove(id))
                        IsDirty = true;
                }
            }

            // Runs after pruning and adds ids of existing entries whose names match subscription
            // regions, so those entries count as defined even if they were never recorded.
            AddDefinedOrphanedVpns();

            // Custom
            if(Raw.CustomVpnProfileId != Guid.Empty && entries.Contains(item => (item.Id == Raw.CustomVpnProfileId)) == false)
            {
                // This check runs even with an empty entry list, so with no entries any non-empty
                // custom id is cleared.
                IsDirty = true;
                Raw.CustomVpnProfileId = Guid.Empty;
            }

            // Default
            if(Raw.DefaultVpnProfileId != Guid.Empty && Raw.CreatedVpnProfileIds.Contains(Raw.DefaultVpnProfileId) == false)
            {
                // Checked after pruning, so a default whose entry disappeared above loses its
                // place in the list and is reset here.
                IsDirty = true;
                Raw.DefaultVpnProfileId = Guid.Empty;
            }

            // Writes only if one of the steps above marked the settings dirty.
            Save();
        }

        void ISettingsService.UnregisterService()
        {
        }

        public VsLoggerLevel LoggerLevel
        {
            get { return Raw.LoggerLevel; }
        }

        public bool StartAutomatically
        {
            get { return Raw.StartAutomatically; }
            // Like the other setters, it writes and marks dirty only when the value differs, and
            // nothing is persisted until Save is called.
            set
            {
                if(Raw.StartAutomatically != value)
                {
                    IsDirty = true;
                    Raw.StartAutomatically = value;
                }
            }
        }

        public bool ConnectAutomatically
        {
            get { return Raw.ConnectAutomatically; }
            set
            {
                if(Raw.ConnectAutomatically != value)
                {
                    IsDirty = true;
                    Raw.ConnectAutomatically = value;
                }
            }
        }

        public bool ReconnectAutomatically
        {
            get { return Raw.ReconnectAutomatically; }
            set
            {
                if(Raw.ReconnectAutomatically != value)
                {
                    IsDirty = true;
                    Raw.ReconnectAutomatically = value;
                }
            }
        }

        public bool UseCustomVpn
        {
            get { return Raw.UseCustomVpnProfile; }
            set
            {
                if(Raw.UseCustomVpnProfile != value)
                {
                    IsDirty = true;
                    Raw.UseCustomVpnProfile = value;
                    // The event carries the stored setting name "UseCustomVpnProfile", not the
                    // property name, so listeners must compare against that string.
                    FirePropertyChanged("UseCustomVpnProfile");
                }
            }
        }

        public bool IsNew
        {
            get { return Raw.IsNew; }
            set
            {
                if(Raw.IsNew != value)
                {
                    IsDirty = true;
                    Raw.IsNew = value;
                    FirePropertyChanged("IsNew");
                }
            }
        }

        /// <summary>
        /// Derived only from the stored session id passing the IsValid extension; nothing is
        /// checked with a server.
        /// </summary>
        public bool HasSession
        {
            get { return AccSessionId.IsValid(); }
        }

        public string AccLogin
        {
            get { return Raw.AccountLogin; }
            set
            {
                if(Raw.AccountLogin != value)
                {
                    IsDirty = true;
                    Raw.AccountLogin = value;
                }
            }
        }

        public string AccEmail
        {
            get { return Raw.AccountEmail; }
            set
            {
                if(Raw.AccountEmail != value)
                {
                    IsDirty = true;
                    Raw.AccountEmail = value;
                }
            }
        }

        public string AccSessionId
        {
            get { return Raw.AccountSessionId; }
            set
            {
                if(Raw.AccountSessionId != value)
                {
                    IsDirty = true;
                    Raw.AccountSessionId = value;
                }
            }
        }

        public string DefaultProfile
        {
            get { return Raw.DefaultVpnProfiles; }
            set
            {
                if(Raw.DefaultVpnProfiles != value)
                {
                    IsDirty = true;
                    Raw.DefaultVpnProfiles = value;
                }
            }
        }

        public string DefaultProfileHash
        {
            get { return Raw.DefaultVpnProfilesHash; }
            set
            {
                if(Raw.DefaultVpnProfilesHash != value)
                {
                    IsDirty = true;
                    Raw.DefaultVpnProfilesHash = value;
                }
            }
        }

        /// <summary>
        /// Read-only here; it changes only through DefineCustomVpn or the cleanup in
        /// RegisterService.
        /// </summary>
        public Guid CustomVpnId
        {
            get { return Raw.CustomVpnProfileId; }
        }

        public Guid DefaultVpnId
        {
            get { return Raw.DefaultVpnProfileId; }
        }

        public VpnStrategyUi DefaultVpnStrategy
        {
            get { return Raw.DefaultVpnStrategy; }
            set
            {
                if(Raw.DefaultVpnStrategy != value)
                {
                    IsDirty = true;
                    Raw.DefaultVpnStrategy = value;
                }
            }
        }

        public VpnStrategy DefaultVpnStrategyNative
        {
            get
            {
                // Only L2Tp maps to L2Tp; any other UI strategy value maps to Ssl.
                return Raw.DefaultVpnStrategy == VpnStrategyUi.L2Tp
                           ? (VpnStrategy.L2Tp)
                           : (VpnStrategy.Ssl);
            }
        }

        /// <summary>
        /// Plain auto-property kept outside Raw, so it is neither saved nor marks the settings
        /// dirty.
        /// </summary>
        public Guid LastConnectedVpnProfileId { get; set; }

        /// <summary>
        /// A non-empty id is also added to the defined list, which keeps the rule RegisterService
        /// enforces: the default must be in that list. Passing Guid.Empty clears the default and
        /// leaves the list as it is.
        /// </summary>
        public void DefineDefaultVpn(Guid entryId)
        {
            VsLogger.Debug("SettingsService.DefineDefaultVpn: Default VPN profile will be changed from \"{0}\" to \"{1}\".", Raw.DefaultVpnProfileId, entryId);
            if(entryId != Guid.Empty)
            {
                if(Raw.CreatedVpnProfileIds.Contains(entryId) == false)
                {
                    IsDirty = true;
                    Raw.CreatedVpnProfileIds.Add(entryId);
                }
            }

            if(Raw.DefaultVpnProfileId != entryId)
            {
                IsDirty = true;
                Raw.DefaultVpnProfileId = entryId;
            }
        }

        /// <summary>
        /// Unlike DefineDefaultVpn, this does not touch the defined list. It raises
        /// "CustomVpnProfileId" only when the id actually changes.
        /// </summary>
        public void DefineCustomVpn(Guid entryId)
        {
            VsLogger.Debug("SettingsService.DefineCustomVpn: Custom VPN profile will be changed from \"{0}\" to \"{1}\".", Raw.CustomVpnProfileId, entryId);
            if(Raw.CustomVpnProfileId != entryId)
            {
                IsDirty = true;
                Raw.CustomVpnProfileId = entryId;
                FirePropertyChanged("CustomVpnProfileId");
            }
        }

        /// <summary>
        /// Returns a copy, or a new empty array when no ids are stored, so callers may modify the
        /// list while iterating the result.
        /// </summary>
        public Guid[] GetDefinedVpnIds()
        {
            if(Raw.CreatedVpnProfileIds.Count == 0)
                return new Guid[0];

            return Raw.CreatedVpnProfileIds.ToArray();
        }

        public bool IsDefinedVpn(Guid entryId)
        {
            return Raw.CreatedVpnProfileIds.Contains(entryId);
        }

        public void AddDefinedVpn(Guid entryId)
        {
            if(Raw.CreatedVpnProfileIds.Contains(entryId) == false)
            {
                IsDirty = true;
                Raw.CreatedVpnProfileIds.Add(entryId);
            }
        }

        /// <summary>
        /// Runs only when a subscription exists and entries are present. It builds the set of names
        /// the template produces for each subscription server and adds the id of every entry whose
        /// name is in that set. Names are compared without regard to case.
        /// </summary>
        public void AddDefinedOrphanedVpns()
        {
            var data  = Data;
            if(data.HasSubscribe && data.Entries.Count > 0)
            {
                // Both the raw region name and the display region name are formatted, so an entry
                // named after either form is recognised.
                var names = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
                foreach (var srv in data.GetSubscribeServers())
                {
                    names.Add(string.Format(CultureInfo.InvariantCulture, Strings.DefinedVpnNameTpl, srv.RegionName));
                    names.Add(string.Format(CultureInfo.InvariantCulture, Strings.DefinedVpnNameTpl, VpnServerExt.GetDisplayRegionName(srv)));
                }

                foreach (var item in data.Entries.Where(item => names.Contains(item.Name, StringComparer.InvariantCultureIgnoreCase)))
                {
                    if(Raw.CreatedVpnProfileIds.Contains(item.Id) == false)
                    {
                        IsDirty = true;
                        Raw.CreatedVpnProfileIds.Add(item.Id);
                    }
                }
            }
        }

        public TimeSpan WaitToServerResponseTimeout
        {
            // The stored value is in seconds; for example, 30 becomes a 00:00:30 TimeSpan.
            get { return TimeSpan.FromSeconds(Raw.WaitServerTaskTimeout); }
        }

        public TimeSpan WaitToTaskTimeout
        {
            get { return TimeSpan.FromSeconds(Raw.WaitToTaskTimeout); }
        }

        /// <summary>
        /// Does nothing when no change has been recorded since the last save.
        /// </summary>
        public void Save()
        {
            if(IsDirty == false)
                return;

            Raw.Save();

            IsDirty = false;
        }

        /// <summary>
        /// Resolved through the locator on every access rather than cached.
        /// </summary>
        private static IDataService Data
        {
            get { return VsServicesLocator.GetService<IDataService>(); }
        }
    }
}
