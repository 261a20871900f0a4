/*
 * Hosts the three settings tabs in a window that starts minimized and out of the taskbar, and
 * closing it by hand only hides it. Commands reach it as window messages that
 * MainFormFactory.DoCommand posts or sends, and WndProc routes them to the start notification, the
 * command service or Show. Switching tabs deactivates the previous tab's IWorkflowControl and
 * activates the new one.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Controls.Common;
using PrileRex.Controls.Interface;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls
{
    public partial class MainForm : Form, IMainForm
    {
        private NotificationIcon _ctrNotifyIcon;

        private IWorkflowControl _prevSelTab;
        private IWorkflowControl _currSelTab;


        #region Initialize, Dispose and Localize

        /// <summary>
        /// InitializeComponent must run first, because Initialize reads _ctrTabs.SelectedTab and
        /// Localize changes controls that the designer code creates.
        /// </summary>
        public MainForm(params string[] args)
        {
            InitializeComponent();
            
            Initialize(args);
            
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();

                // A using block on a null reference skips the Dispose call, so this disposes the
                // notification icon only if On_Load created it.
                using (_ctrNotifyIcon) {}
                _ctrNotifyIcon = null;
            }

            base.Dispose(disposing);
        }

        private void Initialize(string[] args)
        {
            // Runs the tab handler once by hand so the first tab's control is activated. On this
            // first call _currSelTab is null, so it is set first, and the same control is
            // deactivated and then activated.
            OnCtrTabs_SelectedIndexChanged(null, EventArgs.Empty);

            if (args.Length > 0)
            {
                // Reading Handle creates the window handle if there is none yet, so DoCommand gets
                // a non-zero handle and sends the startup arguments to this form itself.
                MainFormFactory.DoCommand(args, Handle);
            }
        }

        private void Localize()
        {
            _ctrTabGeneral.Text      = Strings.General;
            _ctrTabSubscription.Text = Strings.Subscription;
            _ctrTabAdvanced.Text     = Strings.Advanced;

            // This padded title must match the text that DoCommand passes to FindWindow. If you
            // change one, you must change the other.
            Text = @"     VPN Shield     ";

            // Only the exact ar-SA culture switches to right-to-left. Other Arabic cultures keep
            // left-to-right.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo(@"ar-SA")))
            {
                RightToLeft           = RightToLeft.Yes;
                RightToLeftLayout     = true;
            }
        }
        
        #endregion
        
        #region Custom Methods and Properties

        /// <summary>
        /// Restores the window and brings it to the front. A negative tabIndex stops after that.
        /// Otherwise tabIndex must be a valid page index, 0 to 2. The action is stored in the
        /// page's Tag and, if it is not null, passed to the tab that is current after SelectTab.
        /// </summary>
        public void Show(int tabIndex, string action = null)
        {
            Analytics.CheckAlivePing();

            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            MainFormFactory.RaiseForm(Handle);

            if (tabIndex < 0) return;
            _ctrTabs.TabPages[tabIndex].Tag = action;
            _ctrTabs.SelectTab(tabIndex);

            if (action != null) _currSelTab.DoAction(action);
        }

        #endregion
        
        protected override void WndProc(ref Message m)
        {
            // Only the three custom messages are handled here. Every other message goes to the
            // base WndProc.
            if (m.Msg == MainFormFactory.WmQueryNotif)
            {
                ShowStartNotification();
            }
            else if (m.Msg == MainFormFactory.WmCopyData && m.WParam.ToInt32() == NativeMethods.WmVsCmd)
            {
                var data = (NativeMethods.CopyData)m.GetLParam(typeof(NativeMethods.CopyData));
                // Only command strings that pass IsValid are logged and executed.
                if (data.lpData.IsValid())
                {
                    VsLogger.Debug("Command accepts: {0}", data.lpData);
                    VsServicesLocator.GetService<PrileRex.Common.Tools.Services.Interfaces.ICommandService>().Execute(data.lpData);
                }
            }
            else if (m.Msg == MainFormFactory.WmRaiseForm && m.WParam.ToInt32() == NativeMethods.WmVsCmd)
            {
                // A raise request opens the first tab with no action.
                Show(0);
            }
            else base.WndProc(ref m);
        }


        #region Event Handles

        void On_Load(object sender, EventArgs e)
        {
            // The null check keeps a second Load from creating a second tray icon.
            if (DesignMode || _ctrNotifyIcon != null) return;
            
            _ctrNotifyIcon = new NotificationIcon(this) { Name = "_ctrNotifyIcon" };

            ShowStartNotification();
        }

        void On_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form really closes only on Application.Exit or Windows shutdown. Any other close
            // is cancelled, and the form is hidden and minimized so the process keeps running.
            if (e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
                return;

            e.Cancel = true;
            Hide();
            
            WindowState = FormWindowState.Minimized;
        }

        private void OnCtrTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each tab page is expected to hold its settings control as its first child.
            var tabCtr = _ctrTabs.SelectedTab.Controls[0];

            if(_currSelTab == null) _currSelTab = tabCtr as IWorkflowControl;

            _prevSelTab = _currSelTab;
            _currSelTab = tabCtr as IWorkflowControl;

            if (_prevSelTab != null) _prevSelTab.Deactivate();
            if (_currSelTab != null) _currSelTab.Activate();
        }
        
        public void ShowStartNotification()
        {
            if (_ctrNotifyIcon != null) _ctrNotifyIcon.ShowNotificationWhenStart();
        }

        #endregion
    }
}
