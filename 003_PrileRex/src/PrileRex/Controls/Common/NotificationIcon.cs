/*
 * Hidden WinForms control that owns the tray NotifyIcon and keeps its icon, hover text and balloon
 * tips in step with network, VPN, subscription, settings and server-message events from services
 * resolved through VsServicesLocator. The service event handlers route into UpdateIconSafe, which
 * moves the work onto the UI thread and picks an icon and message by a fixed order of checks. A
 * 700 ms timer alternates two icons while a connect or disconnect is in progress, then restores
 * the state icon once both finish. Dispose removes every subscription the constructor made and
 * releases the timer, icon, menu and NotifyIcon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using Microsoft.Win32;
using PrileRex.Common;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models;
using PrileRex.Common.Models.ApiServer.Requests;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.ProcessingEntries;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Controls.Interface;
using PrileRex.ServicesCommunicator;
using PrileRex.Tools.Extensions.PrileRex.Common.Models;
using PrileRex.Tools.Extensions.PrileRex.Common.Utility;
using PrileRex.Properties;

// ReSharper disable LocalizableElement

namespace PrileRex.Controls.Common
{
    /// <summary>
    /// Never shown itself; it exists to host the NotifyIcon and to give a window handle for Invoke
    /// and BeginInvoke. It must be disposed so that long-lived services drop their references to
    /// its handlers.
    /// </summary>
    [ToolboxItem(true)]
    public class NotificationIcon : Control
    {
        /// <summary>
        /// Kinds of trigger passed to UpdateIconSafe. StartApp, MessagesFromServer, Subscribe and
        /// VpnStateConnected each take their own branch there; every other value goes straight to
        /// the general state checks.
        /// </summary>
        private enum NotificationType
        {
            Subscribe = 0,
            LogIn = 1,
            LogOut = 2,

            NetworkState = 10,

            VpnSelect = 20,
            VpnStateConnected = 21,
            VpnStateDisconnected = 22,

            StartApp = 30,
            MessagesFromServer = 40,

            CriticalIssue = 90
        }

        /// <summary>
        /// Caches for the lazy properties below; each stays null until its property is first read.
        /// </summary>
        private IDataService _svcData;
        private IDataManagerService _svcDataManager;
        private ISettingsService _svcSettings;
        private IAppStateService _svcAppState;
        private IPrileRexApiService _svcTorvarelApi;
        private IServerNotificationsService _svcNotificationsService;

        /// <summary>
        /// Blink counter. Its parity picks the icon on each tick, and any nonzero value tells the
        /// timer that blinking happened and the state icon must be put back.
        /// </summary>
        private int _iconProcessingUpdaterState;
        private System.Timers.Timer _iconProcessingTimer;
        /// <summary>
        /// Written on whatever thread raises the DataManager work events and read by the timer
        /// action on the UI thread.
        /// </summary>
        private bool _someEntryConnectingOrDisconnecting;

        private NotifyIcon _ctrNotifyIcon;
        private IContainer components = null;

        public NotificationIcon(IMainForm form)
        {
            ParentForm = form;

            InitializeComponent();
            CreateHandle(); // the UI thread's own, so that InvokeRequired sends the timers' and services' updates to it
            Localize();

            // When no data service is registered, the control stops here with no image, no timer
            // and no subscriptions; Dispose relies on the timer being null to know this.
            if (Data == null)
                return;

            // Sets the first icon before the timer can start blinking over it.
            UpdateIconSafe(NotificationType.Subscribe);

            _iconProcessingUpdaterState = 0;
            _iconProcessingTimer = new System.Timers.Timer(700);
            _iconProcessingTimer.Elapsed += OnPerformUpdateIconProcessing;
            _iconProcessingTimer.Start();

            // Each subscription below has a matching removal in Dispose, so add or remove them in
            // both places.
            VsServicesLocator.GetService<IVpnWatcherService>().OnStateChanged += OnVpnState_Changed;
            VsServicesLocator.GetService<IWlanWatcherService>().OnLanStateChanged += OnLanState_Changed;
            VsServicesLocator.GetService<IWlanWatcherService>().OnWlanStateChanged += OnWlanState_Changed;
            DataManager.OnBeginWorkAction += OnBeginWorkAction;
            DataManager.OnEndWorkAction += OnEndWorkAction;
            TorvarelApi.OnUserLogOut += OnUserLogOut;
            TorvarelApi.OnSubscribeLoaded += OnSubscribe_Changed;
            State.OnAppCriticalIssue += OnAppCriticalIssue;
            State.OnSubscribeExpired += OnSubscribe_Changed;
            Settings.OnPropertyChanged += OnSettings_PropertyChanged;
            ServerNotification.OnServerNotification += ServerNotification_OnServerNotification;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // subscribed and started by the constructor only when the data service was found
                if (_iconProcessingTimer != null)
                {
                    VsServicesLocator.GetService<IVpnWatcherService>().OnStateChanged -= OnVpnState_Changed;
                    VsServicesLocator.GetService<IWlanWatcherService>().OnLanStateChanged -= OnLanState_Changed;
                    VsServicesLocator.GetService<IWlanWatcherService>().OnWlanStateChanged -= OnWlanState_Changed;
                    DataManager.OnBeginWorkAction -= OnBeginWorkAction;
                    DataManager.OnEndWorkAction -= OnEndWorkAction;
                    TorvarelApi.OnUserLogOut -= OnUserLogOut;
                    TorvarelApi.OnSubscribeLoaded -= OnSubscribe_Changed;
                    State.OnAppCriticalIssue -= OnAppCriticalIssue;
                    State.OnSubscribeExpired -= OnSubscribe_Changed;
                    Settings.OnPropertyChanged -= OnSettings_PropertyChanged;
                    ServerNotification.OnServerNotification -= ServerNotification_OnServerNotification;

                    _iconProcessingTimer.Stop();
                    // An empty using block disposes the timer; using skips a null value.
                    using (_iconProcessingTimer) {}
                    _iconProcessingTimer = null;
                }

                // The icon is a clone made by GetNotifyIcon and belongs to this control, so it is
                // disposed here.
                using (_ctrNotifyIcon.Icon) {}
                _ctrNotifyIcon.Icon = null;
                using (_ctrNotifyIcon.ContextMenuStrip) { }
                _ctrNotifyIcon.ContextMenuStrip = null;
                _ctrNotifyIcon.Dispose(); // Mono's NotifyIcon is not in components: else its finalizer reaches the closed display
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private IDataService Data
        {
            // If the service is not registered, the field stays null and the locator is asked
            // again on every access.
            get { return _svcData ?? (_svcData = VsServicesLocator.GetService<IDataService>()); }
        }

        private IDataManagerService DataManager { get { return _svcDataManager ?? (_svcDataManager = VsServicesLocator.GetService<IDataManagerService>()); } }
        private ISettingsService Settings { get { return _svcSettings ?? (_svcSettings = VsServicesLocator.GetService<ISettingsService>()); } }
        private IAppStateService State { get { return _svcAppState ?? (_svcAppState = VsServicesLocator.GetService<IAppStateService>()); } }
        private IPrileRexApiService TorvarelApi { get { return _svcTorvarelApi ?? (_svcTorvarelApi = VsServicesLocator.GetService<IPrileRexApiService>()); } }
        private IServerNotificationsService ServerNotification { get { return _svcNotificationsService ?? (_svcNotificationsService = VsServicesLocator.GetService<IServerNotificationsService>()); } }

        /// <summary>
        /// Owner for the context menu, the Ctrl/Alt click that shows the form, and the full-message
        /// box.
        /// </summary>
        public IMainForm ParentForm { get; set; }

        /// <summary> Localize data on startup.
        /// </summary>
        private void Localize()
        {
            _ctrNotifyIcon.BalloonTipText = Strings.Info;
            _ctrNotifyIcon.BalloonTipTitle = "VPN Shield";
        }

        /// <summary> Show the start notification in the tray.
        /// </summary>
        public void ShowNotificationWhenStart()
        {
            UpdateIconSafe(NotificationType.StartApp, Strings.StartNotification);
        }

        /// <summary>
        /// Checks run in this order: StartApp or MessagesFromServer shows a balloon only; no
        /// network shows the issue icon; Subscribe without a subscription, when no custom VPN is
        /// used, shows the no-subscription icon; VpnStateConnected, or any connected entry, shows
        /// the connected icon; no valid selected entry shows no-subscription; otherwise the ready
        /// icon follows network security. For example, LogOut with the network up and one connected
        /// entry skips the Subscribe branch and names the selected, defined or first connected
        /// entry.
        /// </summary>
        private void UpdateIconSafe(NotificationType type, string toolTipText = null)
        {
            Action action = () =>
            {
                lock (_ctrNotifyIcon)
                {
                    if (type == NotificationType.StartApp)
                    {
                        UpdateBalloonTipText(_ctrNotifyIcon, toolTipText, ToolTipIcon.Info, true, type);
                        return;
                    }

                    if (type == NotificationType.MessagesFromServer)
                    {
                        UpdateBalloonTipText(_ctrNotifyIcon, toolTipText, ToolTipIcon.Info, true, type);
                        return;
                    }

                    // This check comes before the subscription checks, so a missing network
                    // outranks a missing subscription.
                    if (!Data.IsNetworkAvailable)
                    {
                        UpdateIcon(_ctrNotifyIcon, "IcoAppIssue", Strings.NetworkNa, ToolTipIcon.Info);
                        return;
                    }

                    if (type == NotificationType.Subscribe)
                    {
                        // With a custom VPN, or with a subscription present, the Subscribe trigger
                        // falls through to the connection checks.
                        if (!Settings.UseCustomVpn)
                        {
                            if (!Settings.HasSession && !Data.HasSubscribe)
                            {
                                UpdateIcon(_ctrNotifyIcon, "IcoAppNoSubscription", Strings.PleaseSignIn,
                                    ToolTipIcon.Info);
                                return;
                            }

                            if (Settings.HasSession && !Data.HasSubscribe)
                            {
                                UpdateIcon(_ctrNotifyIcon, "IcoAppNoSubscription", Strings.NoSubscription,
                                    ToolTipIcon.Info);
                                return;
                            }
                        }
                    }

                    if (type == NotificationType.VpnStateConnected)
                    {
                        UpdateIcon(_ctrNotifyIcon, "IcoAppConnected", toolTipText,
                            ToolTipIcon.Info);
                        return;
                    }

                    if (Data.Entries.HasConnected())
                    {
                        var currentEntry = Data.SelectedEntry;

                        // Fallback order for the entry to name: selected, then defined, then the
                        // first connected one.
                        if (currentEntry.IsNotValid() || currentEntry.IsNotConnected())
                        {
                            currentEntry = Data.DefinedEntry;
                            if (currentEntry.IsNotValid() || currentEntry.IsNotConnected())
                            {
                                currentEntry = Data.Entries.GetConnected().FirstOrDefault();
                            }

                        }

                        // Null only when GetConnected yields nothing; the icon is then left as it
                        // was.
                        if (currentEntry != null)
                        {
                            UpdateIcon(_ctrNotifyIcon, "IcoAppConnected",
                                toolTipText ?? string.Format(CultureInfo.InvariantCulture, Strings.EntryConnectedTpl,
                                    currentEntry.Name), ToolTipIcon.Info);
                        }

                        return;
                    }

                    var entry = Data.SelectedEntry;

                    if (entry.IsNotValid())
                    {
                        UpdateIcon(_ctrNotifyIcon, "IcoAppNoSubscription", toolTipText ?? Strings.NoSubscription,
                            ToolTipIcon.Info);
                        return;
                    }

                    // toolTipText is often null here, so UpdateIcon only changes the icon and
                    // hover text and shows no balloon.
                    if (Data.IsNetworkSecure)
                        UpdateIcon(_ctrNotifyIcon, "IcoAppReadySecure", toolTipText, ToolTipIcon.Info);
                    else
                        UpdateIcon(_ctrNotifyIcon, "IcoAppReadyUnsecure", toolTipText, ToolTipIcon.Info);
                }
            };

            // Invoke blocks the calling thread until the action has run on the UI thread.
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        /// <summary> Update tray.
        /// </summary>
        private void UpdateIcon(NotifyIcon notifyIcon, string iconAlias, string toolTipText,
            ToolTipIcon toolTipIcon)
        {
            // Replaces the icon and refreshes the hover text on every call. A balloon is shown
            // only for non-empty text that differs from the last one shown and only while the
            // context menu is closed.
            try
            {
                // Disposes the previous icon before a new clone replaces it.
                using (notifyIcon.Icon)
                {
                }

                notifyIcon.Icon = GetNotifyIcon(iconAlias);
                notifyIcon.Text = FormatNotifyText(GetNotifyText(), "hint");

                // Tag holds the last unformatted balloon text, so sending "connected to X" twice
                // in a row changes only the icon the second time.
                if (toolTipText.IsNotValid() || Equals(notifyIcon.Tag, toolTipText) ||
                    (notifyIcon.ContextMenuStrip != null && notifyIcon.ContextMenuStrip.Visible))
                    return;

                notifyIcon.ShowBalloonTip(0);
                // The full text goes into Tag so that the balloon click handler can show the whole
                // message after the balloon truncates it.
                notifyIcon.Tag = toolTipText;
                toolTipText = FormatNotifyText(toolTipText, "tooltip");
                notifyIcon.BalloonTipIcon = toolTipIcon;
                notifyIcon.BalloonTipText = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                    Environment.NewLine, toolTipText);
                notifyIcon.ShowBalloonTip(3000);
            }
            catch (Exception ex)
            {
                VsLogger.Error("NotificationIcon.UpdateIcon {0}", ex);
            }
        }

        /// <summary> Update the text of BalloonTip.
        /// </summary>
        private void UpdateBalloonTipText(NotifyIcon notifyIcon, string toolTipText, ToolTipIcon toolTipIcon,
            bool repeat, NotificationType type)
        {
            // Updates the hover text and balloon but never the icon. With repeat true the text is
            // shown even if it matches Tag; the balloon timeout is 300 rather than 3000.
            try
            {
                notifyIcon.Text = FormatNotifyText(GetNotifyText(), "hint");

                if (toolTipText.IsNotValid() || (!repeat && Equals(notifyIcon.Tag, toolTipText)) ||
                    (notifyIcon.ContextMenuStrip != null && notifyIcon.ContextMenuStrip.Visible))
                    return;

                notifyIcon.ShowBalloonTip(0);
                notifyIcon.Tag = toolTipText;
                toolTipText = FormatNotifyText(toolTipText, "tooltip");
                notifyIcon.BalloonTipIcon = toolTipIcon;
                notifyIcon.BalloonTipText = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                    Environment.NewLine, toolTipText);
                notifyIcon.ShowBalloonTip(300);
            }
            catch (Exception ex)
            {
                VsLogger.Error("NotificationIcon.UpdateIcon {0}", ex);
            }
        }

        private Icon GetNotifyIcon(string iconAlias)
        {
            // The resource name is the alias followed by the size from NativeMethods, and the
            // result is a clone that callers dispose when they replace it. The method returns null
            // when no matching cloneable resource exists.
            var cloneable =
                Resources.ResourceManager.GetObject(string.Format(CultureInfo.InvariantCulture, "{0}{1}", iconAlias,
                    NativeMethods.GetOptimalIconSize())) as ICloneable;

            if (cloneable != null) return cloneable.Clone() as Icon;
            return null;
        }

        /// <summary>  Get text for tray icon.
        /// The information provided depends on the state of the program.
        /// </summary>
        /// <returns>Text for tray icon.</returns>
        private string GetNotifyText()
        {
            // Same priorities as the icon: no network, then an entry being connected, then one
            // being disconnected, then a connected entry, then a description of the network.
            if (!Data.IsNetworkAvailable)
            {
                return Strings.NetworkNa;
            }

            // Only the first entry of each processing type is named.
            var connectingEntry = DataManager.ProcessingEntries.GetFirstEntry(ProcessingEntryType.Connecting);
            if (connectingEntry != null)
                return string.Format(CultureInfo.InvariantCulture, Strings.ConnectingToTpl,
                    connectingEntry.GetName());

            var disconnectingEntry = DataManager.ProcessingEntries.GetFirstEntry(ProcessingEntryType.Disconnecting);
            if (disconnectingEntry != null)
                return string.Format(CultureInfo.InvariantCulture, Strings.DisconnectingFromTpl,
                    disconnectingEntry.GetName());


            if (Data.Entries.HasConnected())
            {
                if (Data.Entries.HasConnected())
                {
                    var selectedEntry = Data.SelectedEntry;

                    if (!selectedEntry.IsNotValid() && !selectedEntry.IsNotConnected())
                        return string.Format(CultureInfo.InvariantCulture, Strings.EntryConnectedTpl,
                            selectedEntry.Name);

                    var definedEntry = Data.DefinedEntry;

                    if (definedEntry.IsNotValid() || definedEntry.IsNotConnected())
                        definedEntry = Data.Entries.GetConnected().FirstOrDefault();

                    if (definedEntry != null)
                        return string.Format(CultureInfo.InvariantCulture, Strings.EntryConnectedTpl,
                            definedEntry.Name);
                }
            }

            if (!Data.IsNetworkAvailable)
            {
                return Strings.NetworkNa;
            }

            // An invalid network value is reported as LAN; otherwise the Wi-Fi text follows its
            // Security flag.
            if (!Data.Network.IsValid()) return Strings.LanNetwork;

            return Data.Network.Security ? Strings.WlanSecureNetwork : Strings.WlanNotSecureNetwork;
        }

        /// <summary> Format the message for the tray icon.
        /// </summary>
        private string FormatNotifyText(string message, string format)
        {
            // A hint of 64 or more characters is cut to 60 plus "...", 63 in all, which is the
            // most that NotifyIcon.Text accepts. A tooltip of 224 or more keeps its first 220
            // characters inside the click-to-view template; any other format string passes the
            // text unchanged.
            if (format == "hint" && message.Length >= 64)
                message = string.Format(CultureInfo.InvariantCulture, "{0}...", message.Substring(0, 60));
            else if (format == "tooltip" && message.Length >= 224)
                message = string.Format(CultureInfo.InvariantCulture, Strings.ClickToViewFullMessageTpl,
                    Environment.NewLine, message.Substring(0, 220));

            return message;
        }

        /// <summary> Open ContextMenu.
        /// </summary>
        private void ShowContextMenu()
        {
            // A new menu is built on each click, so the old one is disposed first and the new one
            // reflects the current state.
            using (_ctrNotifyIcon.ContextMenuStrip) { }
            _ctrNotifyIcon.ContextMenuStrip = null;

            _ctrNotifyIcon.ContextMenuStrip = new NotificationIconContextMenu(ParentForm);

            var mnu = _ctrNotifyIcon.ContextMenuStrip as NotificationIconContextMenu;

            mnu.UpdateMenu();
            mnu.ShowMenu();
        }

        private void OnAppCriticalIssue(object sender, GenericEventArgs<VsException> args)
        {
            UpdateIconSafe(NotificationType.CriticalIssue, args.Value.GetFormatedMessage());
        }

        private void OnBeginWorkAction(object sender, WorkActionEventArgs args)
        {
            // Only the connect and disconnect start types set the flag; for other work types it
            // keeps its value, yet the icon is refreshed in all cases.
            if (args.Type == WorkActionType.ConnectEntryStart)
                _someEntryConnectingOrDisconnecting = true;
            else
            if (args.Type == WorkActionType.DisconnectEntryStart)
                _someEntryConnectingOrDisconnecting = true;

            UpdateIconSafe(NotificationType.VpnSelect);
        }

        private void OnEndWorkAction(object sender, WorkActionEventArgs args)
        {
            // Clearing the flag makes the next timer tick stop blinking and restore the state
            // icon.
            if (args.Type == WorkActionType.ConnectEntryFinish)
                _someEntryConnectingOrDisconnecting = false;
            else
            if (args.Type == WorkActionType.DisconnectEntryFinish)
                _someEntryConnectingOrDisconnecting = false;

            UpdateIconSafe(NotificationType.VpnSelect);
        }

        private void OnUserLogOut(object sender, GenericEventArgs<string> args)
        {
            UpdateIconSafe(NotificationType.LogOut);
        }

        private void OnSubscribe_Changed(object sender, GenericEventArgs<Subscription> args)
        {
            UpdateIconSafe(NotificationType.Subscribe);
        }

        private void OnLanState_Changed(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs args)
        {
            // Passes the new network description as balloon text; UpdateIcon still hides it if it
            // repeats the last text shown.
            UpdateIconSafe(NotificationType.NetworkState, GetNotifyText());
        }

        private void OnWlanState_Changed(object sender, WlanConnectionStateChangedArgs args)
        {
            // A Wi-Fi change is handled the same way as a LAN change; the LAN handler does not
            // read its arguments.
            OnLanState_Changed(sender, null);
        }

        void OnVpnState_Changed(object sender, VpnConnectionStateChangedArgs args)
        {
            // States other than Connected and Disconnected are ignored.
            if (args.State == VpnState.Connected)
                UpdateIconSafe(NotificationType.VpnStateConnected,
                    string.Format(CultureInfo.InvariantCulture, Strings.EntryConnectedTpl, args.Entry.Name));
            else
                if (args.State == VpnState.Disconnected)
                    UpdateIconSafe(NotificationType.VpnStateDisconnected,
                        string.Format(CultureInfo.InvariantCulture, Strings.EntryDisconnectedTpl, args.Entry.Name));
        }

        private void OnSettings_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only these two setting names change which icon applies.
            if (args.PropertyName == "UseCustomVpnProfile" ||
                args.PropertyName == "CustomVpnProfileId")
                UpdateIconSafe(NotificationType.VpnSelect);
        }

        private void OnNotifyIcon_MouseClick(object sender, MouseEventArgs args)
        {
            // A left click with exactly Ctrl or exactly Alt held opens the main form; any other
            // click, including Ctrl+Alt, opens the context menu.
            if (args.Button == MouseButtons.Left && (ModifierKeys == Keys.Control || ModifierKeys == Keys.Alt))
                ParentForm.Show(-1, null);
            else
                ShowContextMenu();
        }

        private void OnNotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            var tooltip = (_ctrNotifyIcon.Tag ?? string.Empty).ToString();
            // Only text of 224 characters or more, which FormatNotifyText truncated in the
            // balloon, is shown in full in a message box.
            if (tooltip.IsValid() && tooltip.Length >= 224)
                MessageBox.Show(ParentForm as IWin32Window, tooltip, _ctrNotifyIcon.BalloonTipTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void OnPerformUpdateIconProcessing(object sender, ElapsedEventArgs args)
        {
            // No icon work happens while the machine is suspended or locked, so blinking simply
            // pauses.
            if (State.IsMachineSuspend || State.IsMachineLocked || State.IsMachineInConnectedSuspendMode)
                return;

            Action action = () =>
            {
                // Runs on the UI thread through BeginInvoke, where the flag and the counter are
                // read.
                if (!_someEntryConnectingOrDisconnecting)
                {
                    // blinking over: back to the icon of the state
                    if (_iconProcessingUpdaterState != 0)
                    {
                        _iconProcessingUpdaterState = 0;
                        UpdateIconSafe(NotificationType.VpnSelect);
                    }

                    return;
                }

                // Counter 0 gives the ready icon and becomes 1; 1 gives the connected icon and
                // becomes 2; so the icons swap every 700 ms, a full cycle every 1.4 s.
                var icoAlias = (_iconProcessingUpdaterState++)%2 == 0 ? "IcoAppReadySecure" : "IcoAppConnected";
                using (_ctrNotifyIcon.Icon)
                {
                }

                _ctrNotifyIcon.Icon = GetNotifyIcon(icoAlias);
            };

            if (InvokeRequired)
                BeginInvoke(action); // a timer: never holds a pool thread while the UI thread waits
            else
                action();


        }

        private void ServerNotification_OnServerNotification(object sender, GenericEventArgs<MessageData> e)
        {
            // Messages are shown only when TimeDifferenceInSeconds is below 14400. They go through
            // the StartApp path, so a repeat is shown again and the icon is not changed.
            if (e.Value.TimeDifferenceInSeconds < (4 * 3600))   // 4 hours
            {
                var msg = e.Value;
                UpdateIconSafe(NotificationType.StartApp, string.Format("{0}:\n{1}", msg.Base64DecodedTitle, msg.TagFreeText));
            }
        }




        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ctrNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this._ctrNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this._ctrNotifyIcon.BalloonTipText = "Info";
            this._ctrNotifyIcon.BalloonTipTitle = "FullProductName";
            this._ctrNotifyIcon.Visible = true;
            this._ctrNotifyIcon.BalloonTipClicked += new System.EventHandler(this.OnNotifyIcon_BalloonTipClicked);
            this._ctrNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnNotifyIcon_MouseClick);
            // 
            // NotificationIcon
            // 
            this.Visible = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
