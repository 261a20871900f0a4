/*
 * Settings page that shows the product name and version and binds three checkboxes to the Settings
 * flags for start at login, reconnect and connect on insecure WiFi. Initialize loads the flags
 * into the checkboxes while IsInitialize is false, so the CheckedChanged events raised by that
 * load return early. Every user change saves all three flags at once through
 * SaveAdditionalSettings, which runs the save on a task and blocks for at most
 * Settings.WaitToTaskTimeout behind a loading indicator. The start-at-login handler also adds or
 * removes a logon task, and the connect handler may start connecting the selected entry in the
 * background.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using PrileRex.Common;
using PrileRex.Common.Entries;
using PrileRex.Common.Utility;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Settings.Classic
{
    public partial class GeneralSettings : BaseSettings, IWorkflowControl, ILocalizeControl
    {
        public GeneralSettings()
        {
            // Must run before Localize, which overwrites the designer's checkbox texts and needs
            // the controls to exist.
            InitializeComponent();
            ((ILocalizeControl)this).Localize();
        }

        void ILocalizeControl.Localize()
        {
            _ctrCheckBoxStartAuto.Text = Strings.LaunchPrileRexTaskDescription;
            _ctrCheckBoxReconnectAuto.Text = Strings.ReconnectAutomatically;
            _ctrCheckBoxConnectAuto.Text = Strings.ConnectAutomatically;
        }

        public bool IsInitialize { get; set; }

        public void Initialize()
        {
            // Setting Checked in InitUi raises CheckedChanged; with the flag false the handlers
            // skip saving, logon-task changes and connecting.
            IsInitialize = false;
            InitUi();
            IsInitialize = true;
        }

        public void Activate() { Initialize(); }

        /// <summary>
        /// Does nothing if Initialize never ran, because IsInitialize is still false.
        /// </summary>
        public void Deactivate() { SaveAdditionalSettings(); }

        public void DoAction(string action) { }

        private void InitUi()
        {
            _ctrLabelProductName.Text = VsApplication.ProductShortName;
            // With Major 2 and Minor 5 this gives the localized version word followed by "2.5";
            // build and revision are dropped.
            _ctrLabelProductVersion.Text = string.Format(
                CultureInfo.InvariantCulture,
                "{0} {1}.{2}",
                Strings.Version,
                VsApplication.Version.Major,
                VsApplication.Version.Minor);

            _ctrCheckBoxStartAuto.Checked = Settings.StartAutomatically;
            _ctrCheckBoxConnectAuto.Checked = Settings.ConnectAutomatically;
            _ctrCheckBoxReconnectAuto.Checked = Settings.ReconnectAutomatically;

            AutoMeasurement.Client.TrackScreenView("GeneralSettingsScreen");
            Analytics.PingAllHosts();
        }

        private void SaveAdditionalSettings()
        {
            if (IsInitialize)
            {
                try
                {
                    this.ToggleLoading(true);
                    var task = Task
                        .Factory
                        .StartNew(
                            () =>
                            {
                                Settings.StartAutomatically = _ctrCheckBoxStartAuto.Checked;
                                Settings.ReconnectAutomatically = _ctrCheckBoxReconnectAuto.Checked;
                                Settings.ConnectAutomatically = _ctrCheckBoxConnectAuto.Checked;
                                Settings.Save();
                            });
                    // A fault inside the task comes out of Wait as an AggregateException and is
                    // caught below; on timeout Wait returns false and the task, still running, is
                    // not disposed.
                    try { task.Wait(Settings.WaitToTaskTimeout); }
                    finally { if (task.IsCompleted) task.Dispose(); }
                }
                catch (VsException ex) { State.HandleException(ex); }
                catch (AggregateException ex) { State.HandleException(ex); }
                finally { this.ToggleLoading(false); }
            }
        }

        private void OnCheckBoxStartAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsInitialize) return;
            // Saves the flags first, then makes the logon task match the new checkbox state.
            SaveAdditionalSettings();
            try
            {
                this.ToggleLoading(true);
                var logOnTask = Task
                    .Factory
                    .StartNew(
                        () =>
                        {
                            // The logon-task object is disposed by the using block after the
                            // single Add or Remove call.
                            using (var task = new VpnShield.TaskScheduler.ApplicationLogOnTask())
                            {
                                if (_ctrCheckBoxStartAuto.Checked)
                                {
                                    task.Add();
                                }
                                else
                                {
                                    task.Remove();
                                }
                            }
                        });
                try { logOnTask.Wait(Settings.WaitToTaskTimeout); }
                finally { if (logOnTask.IsCompleted) logOnTask.Dispose(); }
            }
            catch (VsException ex) { State.HandleException(ex); }
            catch (AggregateException ex) { State.HandleException(ex); }
            finally { this.ToggleLoading(false); }
        }

        private void OnCheckBoxReconnectAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsInitialize) return;
            SaveAdditionalSettings();
        }

        private void OnCheckBoxConnectAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsInitialize) return;
            SaveAdditionalSettings();
            // No connection attempt when the option is now off, an entry is already connected, or
            // the network counts as secure.
            if (!Settings.ConnectAutomatically || Data.Entries.HasConnected() || Data.IsNetworkSecure)
            {
                return;
            }
            try
            {
                this.ToggleLoading(true);
                var entry = Data.SelectedEntry;
                // The entry's Id is passed as the work-item state and unboxed back to a Guid
                // inside the callback.
                if (entry.IsValid())
                {
                    // Queued on the thread pool, so the finally block below clears the loading
                    // indicator right after queuing, not when the connection finishes.
                    ThreadPool.QueueUserWorkItem(
                        state =>
                        {
                            try
                            {
                                DataManager.TryConnectEntry((Guid)state, false, 0, 1000);
                            }
                            catch (VsException ex) { State.HandleException(ex); }
                        },
                        entry.Id);
                }
            }
            catch (VsException ex) { State.HandleException(ex); }
            finally { this.ToggleLoading(false); }
        }
    }
}
