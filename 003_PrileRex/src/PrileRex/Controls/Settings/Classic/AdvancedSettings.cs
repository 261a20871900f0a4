/*
 * A settings page that lets the user switch a custom VPN provider on or off, pick which provider
 * to use, and choose the default VPN strategy. Initialize resets the entries, fills both combo
 * boxes and then copies the saved Settings into the controls. The IsInitialize flag works as a
 * guard: it is false while code sets control values, and the event handlers return early in that
 * state. When the user makes a change, the handlers write Settings and save them, and when a
 * connection is active they disconnect and reconnect through DataManager on a background task that
 * the UI thread waits on. VsException and AggregateException go to State.HandleException, and
 * ToggleLoading is shown around the long work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Extensions.System.Collections.Generic;
using PrileRex.Common.Utility;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Settings.Classic
{
    /// <summary>
    /// U12 - Advanced Settings :: Settings
    /// </summary>
    public class AdvancedSettings : BaseSettings, IWorkflowControl, ILocalizeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Advanced Settings .ctor
        /// </summary>
        public AdvancedSettings()
        {
            // InitializeComponent must run first because Localize writes to controls that it
            // creates.
            InitializeComponent();
            ((ILocalizeControl)this).Localize();
        }

        #region ILocalizeControl implementation

        void ILocalizeControl.Localize()
        {
            // The localized strings replace the designer's default texts; controls not listed here
            // keep the text set in InitializeComponent.
            _ctrLabel1.Text = Strings.RecommendHelp;
            _ctrLabel2.Text = Strings.PreferredVpnTypeLabel;
            _ctrCheckBoxUseCustomVpn.Text = Strings.UseCustomVpnProvider;
        }

        #endregion

        #region IWorkflowControl implementation

        /// <summary>
        /// This is the handler guard; it is false by default, so no handler acts until Initialize
        /// has finished once.
        /// </summary>
        private bool _isInitialize;
        public bool IsInitialize
        {
            get => _isInitialize;
            set => _isInitialize = value;
        }

        /// <summary>
        /// Initialize control
        /// </summary>
        public void Initialize()
        {
            // The flag is cleared before the combo boxes are filled, because Items.Clear, AddRange
            // and assigning SelectedItem can raise SelectedIndexChanged.
            IsInitialize = false;

            // Reset entries, because Advanced Settings can be open over tray view menu in some cases
            Data.ResetEntries();

            // Populate combobox with Custom VPN's
            InitCustomVpns();

            // Populate combobox with strategies
            InitStrategies();

            // Init UI
            InitUi();

            // If InitUi throws, this line is skipped, but the finally block in InitUi has already
            // set the flag back to true.
            IsInitialize = true;
        }

        /// <summary>
        /// Activate control
        /// </summary>
        public void Activate()
        {
            // Each activation runs the full Initialize again, so both lists are rebuilt from the
            // current Data every time the page is shown.
            Initialize();
        }

        /// <summary>
        /// Deactivate control
        /// </summary>
        public void Deactivate()
        {
        }

        /// <summary>
        /// Do any action
        /// </summary>
        /// <param name="action">Action to do</param>
        public void DoAction(String action)
        {
        }

        #endregion

        /// <summary>
        /// Populate combobox with Custom VPN's
        /// </summary>
        private void InitCustomVpns()
        {
            // The list is cleared first so that repeated activations don't add duplicate items;
            // with no custom entries it stays empty.
            _ctrComboBoxCustomVpns.Items.Clear();

            if (Data.CustomEntries.IsNotEmpty())
            {
                // The entry objects themselves are added, sorted by Name in invariant,
                // case-insensitive order, so "alpha" comes before "Beta". The combo shows them
                // through DisplayMember "Name", and InitUi selects by object.
                var customEntries = Data.CustomEntries.OrderBy(item => item.Name, StringComparer.InvariantCultureIgnoreCase).ToArray();
                _ctrComboBoxCustomVpns.Items.AddRange(customEntries);
            }
        }

        /// <summary>
        /// Populate combobox with strategies
        /// </summary>
        private void InitStrategies()
        {
            // Enum.GetValues yields one value per named member, so Distinct collapses members that
            // share a numeric value. Each PairRecord holds the enum value and its name, and the
            // list is sorted by that name.
            var types = Enum.GetValues(typeof (VpnStrategyUi)).Cast<VpnStrategyUi>().Distinct()
                         .Select(item => new PairRecord(item, item.ToString()))
                         .OrderBy(item => item.Display, StringComparer.InvariantCultureIgnoreCase)
                         .ToArray();

            _ctrComboBoxVpnTypes.Items.Clear();
            _ctrComboBoxVpnTypes.Items.AddRange(types);
        }

        /// <summary>
        /// Init controls UI
        /// </summary>
        private void InitUi()
        {
            IsInitialize = false;

            try
            {
                // With no custom entries, the checkbox and list are disabled and UseCustomVpn is
                // forced to false and saved, so a saved true cannot outlive the entries.
                if (Data.CustomEntries.IsEmpty())
                {
                    _ctrCheckBoxUseCustomVpn.Enabled = false;
                    _ctrCheckBoxUseCustomVpn.Checked = false;
                    _ctrComboBoxCustomVpns.Enabled = false;
                    
                    Settings.UseCustomVpn = false;
                    Settings.Save();
                }
                else
                {
                    // The controls start unchecked and disabled, and are switched on only when the
                    // saved setting asks for it.
                    _ctrCheckBoxUseCustomVpn.Enabled = true;
                    _ctrCheckBoxUseCustomVpn.Checked = false;
                    _ctrComboBoxCustomVpns.Enabled = false;
                    if (Settings.UseCustomVpn)
                    {
                        _ctrCheckBoxUseCustomVpn.Checked = true;
                        _ctrComboBoxCustomVpns.Enabled = true;
                    }
                    
                    // If the stored custom entry is not in the list, SelectedItem ends up null.
                    // The code then falls back to the first element of Data.CustomEntries in its
                    // unsorted order, which is not necessarily the first row shown.
                    _ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;
                    if (_ctrComboBoxCustomVpns.SelectedItem == null)
                    {
                        Settings.DefineCustomVpn(Data.CustomEntries.First().Id);
                        _ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;
                    }
                }

                var strategy = Settings.DefaultVpnStrategy;
                // First throws InvalidOperationException when no item matches the saved strategy;
                // the exception leaves InitUi after the finally block has run.
                _ctrComboBoxVpnTypes.SelectedItem = (from PairRecord item in (_ctrComboBoxVpnTypes.Items)
                    where Equals((VpnStrategyUi) item.Value, strategy)
                    select item).First();
            }
            finally
            {
                // This runs on success and on failure, so the flag is restored and a screen view
                // is tracked on every InitUi call.
                IsInitialize = true;
                AutoMeasurement.Client.TrackScreenView("AdvancedSettingsScreen");
            }
        }

        #region Events

        /// <summary>
        /// Use a custom VPN provider - checkbox checked changed callback
        /// </summary>
        private void OnCheckBoxCustomVpn_CheckedChanged(object sender, EventArgs e)
        {
            // This ignores the Checked changes that InitUi makes while it fills the controls.
            if (!IsInitialize)
            {
                return;
            }
            
            // The flag is cleared so that setting SelectedItem or SelectedIndex below does not
            // start the reconnect logic in OnComboBoxVpns_SelectedIndexChanged.
            IsInitialize = false;
            
            try
            {
                this.ToggleLoading(true);
                
                // With nothing selected, the setting is left as it was, but Save and the
                // disconnect check below still run.
                var entry = _ctrComboBoxCustomVpns.SelectedItem as VpnEntry;
                if (entry != null)
                {
                    // The id is captured before the selection is changed below, so DefineCustomVpn
                    // stores the entry the user had selected and not the one that gets reselected.
                    var entryId = entry.Id;

                    // Check value
                    Settings.UseCustomVpn = _ctrComboBoxCustomVpns.Enabled = _ctrCheckBoxUseCustomVpn.Checked;

                    // We can not have Custom VPN's selected if 'Use Custom VPN' unchecked
                    if (Settings.UseCustomVpn)
                    {
                        _ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;
                        if (_ctrComboBoxCustomVpns.SelectedItem == null)
                        {
                            // The list is not empty here because a selected entry exists, so index
                            // 0, the first entry by name, is valid.
                            _ctrComboBoxCustomVpns.SelectedIndex = 0;
                        }

                        Settings.DefineCustomVpn(entryId);
                    }
                }

                Settings.Save();

                // Connect defined subscribe if connected
                if (Data.HasSubscribe)
                {
                    // Disconnect current Custom VPN 
                    var current = Data.CustomEntry;
                    // Connections change only when the custom VPN is turned off while the current
                    // custom entry is connected: that entry is disconnected, then
                    // Data.DefinedEntry is connected. Turning the custom VPN on does not reconnect
                    // here.
                    if (!Settings.UseCustomVpn && current.IsConnected())
                    {
                        try
                        {
                            // We use sync operation because it lasts long
                            using (var task = Task.Factory.StartNew(() => DataManager.TryDisconnectEntry(current.Id, 1000)))
                            {
                                // Wait blocks the UI thread for at most WaitToTaskTimeout and
                                // returns false on timeout without throwing. Disposing a task that
                                // has not finished then throws InvalidOperationException, which
                                // the catch turns into a VsException.
                                task.Wait(Settings.WaitToTaskTimeout);
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            throw new VsException(VsErrorType.ErrOnDisconnectProvider, current.Id);
                        }

                        // Connect defined VPN
                        var defined = Data.DefinedEntry;
                        // HasSubscribe is checked again and the defined entry must be valid before
                        // a connection is attempted.
                        if (Data.HasSubscribe && defined.IsValid())
                        {
                            try
                            {
                                using (var task = Task.Factory.StartNew(() => DataManager.TryConnectEntry(defined.Id, false, 0, 1000)))
                                {
                                    task.Wait(Settings.WaitToTaskTimeout);
                                }
                            }
                            catch (InvalidOperationException)
                            {
                                throw new VsException(VsErrorType.ErrOnConnectProvider, defined.Id);
                            }
                        }
                    }
                }
            }
            catch (VsException ex)
            {
                // An exception thrown inside a task reaches here wrapped in AggregateException
                // from Wait; other exception types pass to the caller.
                State.HandleException(ex);
            }
            catch (AggregateException ex)
            {
                State.HandleException(ex);
            }
            finally
            {
                // This runs on every path, so the guard is restored and the loading indicator is
                // hidden even after an error.
                IsInitialize = true;
                this.ToggleLoading(false);
            }
        }

        /// <summary>
        /// Custom VPN's - index changed callback
        /// </summary>
        private void OnComboBoxVpns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new selection is stored only while the custom VPN is enabled, and changes made by
            // code while the flag is false are ignored.
            if (!IsInitialize || !Settings.UseCustomVpn)
            {
                return;
            }

            // Get previous entry
            var prevEntry = Data.CustomEntry;

            // Get current entry
            var entry = _ctrComboBoxCustomVpns.SelectedItem as VpnEntry;
            if (entry != null)
            {
                var entryId = entry.Id;

                // Update default settings
                Settings.DefineCustomVpn(entryId);
                // The choice is saved before any reconnect, so it stays stored even if the
                // disconnect or connect below fails.
                Settings.Save();

                // Connect defined subscribe if connected
                if (prevEntry.IsConnected())
                {
                    // A reconnect happens only when the previous custom entry was connected: the
                    // old entry is disconnected first, then the newly selected id is connected.
                    try
                    {
                        this.ToggleLoading(true);

                        // Disconnect prev VPN 
                        try
                        {
                            // We use sync operation because it lasts long
                            using (var task = Task.Factory.StartNew(() => DataManager.TryDisconnectEntry(prevEntry.Id, 1000)))
                            {
                                task.Wait(Settings.WaitToTaskTimeout);
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // A failed or timed-out disconnect throws here, so the new entry is
                            // not connected.
                            throw new VsException(VsErrorType.ErrOnDisconnectProvider, prevEntry.Id);
                        }

                        // Connect new VPN
                        try
                        {
                            // We use sync operation because it lasts long
                            using (var task = Task.Factory.StartNew(() => DataManager.TryConnectEntry(entryId, false, 0, 1000)))
                            {
                                task.Wait(Settings.WaitToTaskTimeout);
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            throw new VsException(VsErrorType.ErrOnConnectProvider, entryId);
                        }
                    }
                    catch (VsException ex)
                    {
                        State.HandleException(ex);
                    }
                    catch (AggregateException ex)
                    {
                        State.HandleException(ex);
                    }
                    finally
                    {
                        this.ToggleLoading(false);
                    }
                }
            }
        }

        /// <summary>
        /// Vpn Types - index changed callback
        /// </summary>
        private void OnComboBoxVpnTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsInitialize)
            {
                return;
            }

            // Get current strategy
            var item = _ctrComboBoxVpnTypes.SelectedItem as PairRecord;
            if (item == null)
            {
                return;
            }

            // The value is kept as an int and cast to VpnStrategy for DataManager and to
            // VpnStrategyUi for Settings, which relies on the two enums using the same number for
            // the same strategy.
            var strategy = (int) item.Value;

            try
            {
                this.ToggleLoading(true);

                // Updating the entries and saving the settings both run on a worker thread, so
                // Settings is written off the UI thread.
                var task = Task.Factory.StartNew(() =>
                {
                    // Update entries with current strategy
                    DataManager.UpdateDefaultEntriesStrategy((VpnStrategy) strategy);

                    // Update settings
                    Settings.DefaultVpnStrategy = (VpnStrategyUi) strategy;
                    Settings.Save();
                });

                try
                {
                    // A timeout returns without an exception and leaves the task running; a
                    // failure inside the task surfaces here as AggregateException.
                    task.Wait(Settings.WaitToTaskTimeout);
                }
                finally
                {
                    // Only a finished task is disposed, since Dispose throws
                    // InvalidOperationException on an unfinished one; a task that times out is
                    // left running.
                    if (task.IsCompleted)
                        task.Dispose();
                }
            }
            catch (VsException ex)
            {
                State.HandleException(ex);
            }
            catch (AggregateException ex)
            {
                State.HandleException(ex);
            }
            finally
            {
                this.ToggleLoading(false);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless something assigns it, so the check avoids calling Dispose
            // on null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this.contactUsLink1 = new PrileRex.Controls.Common.ContactUsLink();
            this._ctrCheckBoxUseCustomVpn = new System.Windows.Forms.CheckBox();
            this._ctrComboBoxCustomVpns = new System.Windows.Forms.ComboBox();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrComboBoxVpnTypes = new System.Windows.Forms.ComboBox();
            this._ctrLabelNotes = new System.Windows.Forms.Label();
            this._ctrLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctrLayout
            // 
            this._ctrLayout.ColumnCount = 2;
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.Controls.Add(this._ctrLabel1, 0, 0);
            this._ctrLayout.Controls.Add(this.contactUsLink1, 0, 7);
            this._ctrLayout.Controls.Add(this._ctrCheckBoxUseCustomVpn, 0, 1);
            this._ctrLayout.Controls.Add(this._ctrComboBoxCustomVpns, 0, 2);
            this._ctrLayout.Controls.Add(this._ctrLabel2, 0, 4);
            this._ctrLayout.Controls.Add(this._ctrComboBoxVpnTypes, 0, 5);
            this._ctrLayout.Controls.Add(this._ctrLabelNotes, 0, 6);
            this._ctrLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLayout.Location = new System.Drawing.Point(0, 0);
            this._ctrLayout.Name = "_ctrLayout";
            this._ctrLayout.RowCount = 8;
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this._ctrLayout.Size = new System.Drawing.Size(470, 216);
            this._ctrLayout.TabIndex = 0;
            // 
            // _ctrLabel1
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLabel1, 2);
            this._ctrLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel1.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Size = new System.Drawing.Size(464, 50);
            this._ctrLabel1.TabIndex = 1;
            this._ctrLabel1.Text = "While we recommend using our own VPN Shield subscription service, you can use your" +
    " own existing VPN service instead. To do this, check the box below and select yo" +
    "ur service from the list.";
            // 
            // contactUsLink1
            // 
            this.contactUsLink1.AutoSize = true;
            this.contactUsLink1.BackColor = System.Drawing.Color.Transparent;
            this._ctrLayout.SetColumnSpan(this.contactUsLink1, 2);
            this.contactUsLink1.Dock = System.Windows.Forms.DockStyle.Left;
            this.contactUsLink1.Location = new System.Drawing.Point(3, 197);
            this.contactUsLink1.Name = "contactUsLink1";
            this.contactUsLink1.Size = new System.Drawing.Size(279, 16);
            this.contactUsLink1.TabIndex = 0;
            // 
            // _ctrCheckBoxUseCustomVpn
            // 
            this._ctrCheckBoxUseCustomVpn.AutoSize = true;
            this._ctrLayout.SetColumnSpan(this._ctrCheckBoxUseCustomVpn, 2);
            this._ctrCheckBoxUseCustomVpn.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrCheckBoxUseCustomVpn.Location = new System.Drawing.Point(3, 53);
            this._ctrCheckBoxUseCustomVpn.Name = "_ctrCheckBoxUseCustomVpn";
            this._ctrCheckBoxUseCustomVpn.Size = new System.Drawing.Size(157, 16);
            this._ctrCheckBoxUseCustomVpn.TabIndex = 2;
            this._ctrCheckBoxUseCustomVpn.Text = "Use a custom VPN provider";
            this._ctrCheckBoxUseCustomVpn.UseVisualStyleBackColor = true;
            this._ctrCheckBoxUseCustomVpn.CheckedChanged += new System.EventHandler(this.OnCheckBoxCustomVpn_CheckedChanged);
            // 
            // _ctrComboBoxCustomVpns
            // 
            this._ctrLayout.SetColumnSpan(this._ctrComboBoxCustomVpns, 2);
            this._ctrComboBoxCustomVpns.DisplayMember = "Name";
            this._ctrComboBoxCustomVpns.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrComboBoxCustomVpns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ctrComboBoxCustomVpns.FormattingEnabled = true;
            this._ctrComboBoxCustomVpns.Location = new System.Drawing.Point(3, 75);
            this._ctrComboBoxCustomVpns.Name = "_ctrComboBoxCustomVpns";
            this._ctrComboBoxCustomVpns.Size = new System.Drawing.Size(248, 21);
            this._ctrComboBoxCustomVpns.TabIndex = 3;
            this._ctrComboBoxCustomVpns.ValueMember = "Id";
            this._ctrComboBoxCustomVpns.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxVpns_SelectedIndexChanged);
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLayout.SetColumnSpan(this._ctrLabel2, 2);
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrLabel2.Location = new System.Drawing.Point(3, 108);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(242, 20);
            this._ctrLabel2.TabIndex = 4;
            this._ctrLabel2.Text = "Preferred VPN type (VPN Shield connection only):";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ctrComboBoxVpnTypes
            // 
            this._ctrComboBoxVpnTypes.DisplayMember = "Display";
            this._ctrComboBoxVpnTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrComboBoxVpnTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ctrComboBoxVpnTypes.FormattingEnabled = true;
            this._ctrComboBoxVpnTypes.Location = new System.Drawing.Point(3, 131);
            this._ctrComboBoxVpnTypes.Name = "_ctrComboBoxVpnTypes";
            this._ctrComboBoxVpnTypes.Size = new System.Drawing.Size(124, 21);
            this._ctrComboBoxVpnTypes.TabIndex = 5;
            this._ctrComboBoxVpnTypes.ValueMember = "Value";
            this._ctrComboBoxVpnTypes.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxVpnTypes_SelectedIndexChanged);
            // 
            // _ctrLabelNotes
            // 
            this._ctrLabelNotes.AutoSize = true;
            this._ctrLayout.SetColumnSpan(this._ctrLabelNotes, 2);
            this._ctrLabelNotes.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrLabelNotes.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._ctrLabelNotes.Location = new System.Drawing.Point(3, 154);
            this._ctrLabelNotes.Name = "_ctrLabelNotes";
            this._ctrLabelNotes.Size = new System.Drawing.Size(0, 40);
            this._ctrLabelNotes.TabIndex = 6;
            this._ctrLabelNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdvancedSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ctrLayout);
            this.Name = "AdvancedSettings";
            this.Size = new System.Drawing.Size(470, 216);
            this._ctrLayout.ResumeLayout(false);
            this._ctrLayout.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The layout has two columns and eight rows. Row 3, a 10-pixel row, holds no control and
        /// only separates the custom VPN section from the strategy section.
        /// </summary>
        private TableLayoutPanel _ctrLayout;
        private Common.ContactUsLink contactUsLink1;
        private Label _ctrLabel1;
        private CheckBox _ctrCheckBoxUseCustomVpn;
        /// <summary>
        /// This is a drop-down list that shows each entry's Name and uses Id as its value.
        /// </summary>
        private ComboBox _ctrComboBoxCustomVpns;
        private Label _ctrLabel2;
        /// <summary>
        /// It holds PairRecord items and shows their Display text; the handlers cast Value back to
        /// the enum.
        /// </summary>
        private ComboBox _ctrComboBoxVpnTypes;
        private Label _ctrLabelNotes;
    }
}
