/*
 * A dialog that changes the user's password after reading the old password, a new one and a
 * confirmation. Every text change rechecks the input and enables Change only when it is valid. In
 * the text boxes, Enter acts as Change and Escape acts as Cancel. Change calls the API on a
 * background task, shows a spinner, waits no longer than the configured server timeout, and then
 * reports success and closes with OK, or reports failure and stays open. Focusing a box shows the
 * virtual keyboard, and closing the form hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.UI.Language;
using PrileRex.Controls.Common;
using PrileRex.Tools;
using PrileRex.Tools.Ui;
using MetroFramework;
using System.Windows.Forms;
using static PrileRex.Tools.Ui.ValidatorHelper;

namespace PrileRex.Controls.Dialogs.Metro
{
    public class MetroChangePasswordDialog : MetroBaseDialog
    {
        public MetroChangePasswordDialog()
        {
            InitializeComponent();
            Initialize();
            Localize();

            ActiveControl = _ctrTextBoxOldPassword;
        }

        private string OldPassword { get { return _ctrTextBoxOldPassword.Text; } }

        private string NewPassword1 { get { return _ctrTextBoxNewPassword1.Text; } }

        private string NewPassword2 { get { return _ctrTextBoxNewPassword2.Text; } }

        /// <summary>
        /// Example: if old and new are both "abc123", this is false even when each passes
        /// IsValidPassword and the confirmation matches.
        /// </summary>
        private bool IsValidPasswords { get { return IsValidPassword(OldPassword) && IsValidPassword(NewPassword1) && OldPassword != NewPassword1 && NewPassword1 == NewPassword2; } }

        private void Initialize()
        {
            _ctrReqLabelOldPassword.SetHint(Strings.EnterPassword, Strings.HintPassword);
            _ctrReqLabelNewPassword1.SetHint(Strings.EnterNewPassword, Strings.HintPassword);
            _ctrReqLabelNewPassword2.SetHint(Strings.ConfirmNewPassword, Strings.HintPassword);

            CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("MetroChangePasswordScreen");
        }

        private void Localize()
        {
            _ctrLabel1.Text = Strings.EnterCurrentNewPasswords;
            _ctrLabel2.Text = Strings.OldPasswordLabel;
            _ctrLabel3.Text = Strings.NewPasswordLabel;
            _ctrLabel4.Text = Strings.ConfirmPasswordLabel;

            _ctrButtonChange.Text = Strings.Change;
            _ctrButtonCancel.Text = Strings.Cancel;

            // Only the exact ar-SA culture mirrors the layout. Other Arabic cultures, such as
            // ar-EG, stay left-to-right.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Wired to both Click and Enter of all three password boxes, so the keyboard appears
        /// whether focus comes from the mouse or from Tab.
        /// </summary>
        private void _ctrTextBoxUserName_GotFocus(object sender, EventArgs e)
        {
            VirtualkeyboardManager.ShowKeyboard();
        }

        private void OnTextBox_TextChanged(object sender, EventArgs e)
        {
            _ctrButtonChange.Enabled = IsValidPasswords;
        }

        private void OnTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits only while Change is enabled, so invalid input is never sent this way.
            if (e.KeyChar == (char)Keys.Enter && _ctrButtonChange.Enabled)
            {
                OnButtonChange_Click(_ctrButtonChange, EventArgs.Empty);
                return;
            }

            if (e.KeyChar != (char)Keys.Escape)
                return;

            OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
        }

        private async void OnButtonChange_Click(object sender, EventArgs e)
        {
            Error error = null;
            var completed = false;

            try
            {
                // Queued to the UI thread; disabling Change here keeps a second click from
                // starting another request.
                BeginInvoke(new Action(ShowLoading));

                // The passwords are read on the UI thread and passed in as state, so the pool
                // thread never reads the text boxes. The captured error local is written through
                // ref.
                var task = Task.Factory.StartNew(state =>
                {
                    var passwords = (string[])state;
                    PrileRexApi.ChangePassword(passwords[0], passwords[1], ref error);
                },
                new string[] { OldPassword, NewPassword1 });
                // Waiting does not stop the task. On timeout it keeps running, but completed is
                // false and failure is reported. A task that throws also counts as not completed.
                completed = await Task.WhenAny(task, Task.Delay(Settings.WaitToServerResponseTimeout)) == task && !task.IsFaulted;
                // Task.Dispose throws on an unfinished task, so only a task that has already ended
                // is disposed.
                if (task.IsCompleted)
                {
                    task.Dispose();
                }
            }
            finally
            {
                // Runs even if an exception escapes the try, so the spinner is hidden and Change
                // is enabled again.
                BeginInvoke(new Action(HideLoading));
            }

            // Success needs both conditions: the call finished in time, and the API left error
            // null.
            if (completed && error == null)
            {
                MetroMessageBox.Show(this, Strings.ChangePasswordSuccessMessage, Strings.ChangePassword, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close(DialogResult.OK);
            }
            else
            {
                MetroMessageBox.Show(this, Strings.ChangePasswordFailMessage, Strings.ChangePassword, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Covers every way of closing, including Cancel, Escape and success.
            VirtualkeyboardManager.HideKeyboard();
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            _ctrLabel3 = new Label();
            _ctrTextBoxNewPassword1 = new MetroFramework.Controls.MetroTextBox();
            _ctrLabel2 = new Label();
            _ctrReqLabelOldPassword = new RequiredLabel();
            _ctrReqLabelNewPassword1 = new RequiredLabel();
            _ctrTextBoxNewPassword2 = new MetroFramework.Controls.MetroTextBox();
            _ctrLabel4 = new Label();
            _ctrReqLabelNewPassword2 = new RequiredLabel();
            _ctrTextBoxOldPassword = new MetroFramework.Controls.MetroTextBox();
            _ctrLoadingLabel = new MetroFramework.Controls.MetroProgressSpinner();
            _ctrButtonChange = new MetroFramework.Controls.MetroButton();
            _ctrButtonCancel = new MetroFramework.Controls.MetroButton();
            _ctrLabel1 = new Label();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.37037F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64.62963F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            tableLayoutPanel1.Controls.Add(_ctrLabel3, 0, 1);
            tableLayoutPanel1.Controls.Add(_ctrTextBoxNewPassword1, 1, 1);
            tableLayoutPanel1.Controls.Add(_ctrLabel2, 0, 0);
            tableLayoutPanel1.Controls.Add(_ctrReqLabelOldPassword, 2, 0);
            tableLayoutPanel1.Controls.Add(_ctrReqLabelNewPassword1, 2, 1);
            tableLayoutPanel1.Controls.Add(_ctrTextBoxNewPassword2, 1, 2);
            tableLayoutPanel1.Controls.Add(_ctrLabel4, 0, 2);
            tableLayoutPanel1.Controls.Add(_ctrReqLabelNewPassword2, 2, 2);
            tableLayoutPanel1.Controls.Add(_ctrTextBoxOldPassword, 1, 0);
            tableLayoutPanel1.Location = new Point(28, 75);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.Size = new Size(575, 118);
            tableLayoutPanel1.TabIndex = 48;
            // 
            // _ctrLabel3
            // 
            _ctrLabel3.AutoSize = true;
            _ctrLabel3.BackColor = Color.White;
            _ctrLabel3.Dock = DockStyle.Fill;
            _ctrLabel3.Font = new Font("Segoe UI Light", 14F);
            _ctrLabel3.Location = new Point(3, 39);
            _ctrLabel3.Name = "_ctrLabel3";
            _ctrLabel3.Size = new Size(185, 39);
            _ctrLabel3.TabIndex = 32;
            _ctrLabel3.Text = "New Password:";
            _ctrLabel3.TextAlign = ContentAlignment.TopRight;
            // 
            // _ctrTextBoxNewPassword1
            // 
            _ctrTextBoxNewPassword1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            _ctrTextBoxNewPassword1.Lines = new string[0];
            _ctrTextBoxNewPassword1.Location = new Point(194, 42);
            _ctrTextBoxNewPassword1.MaxLength = 32767;
            _ctrTextBoxNewPassword1.Name = "_ctrTextBoxNewPassword1";
            _ctrTextBoxNewPassword1.PasswordChar = '●';
            _ctrTextBoxNewPassword1.ScrollBars = ScrollBars.None;
            _ctrTextBoxNewPassword1.SelectedText = "";
            _ctrTextBoxNewPassword1.Size = new Size(344, 23);
            _ctrTextBoxNewPassword1.TabIndex = 31;
            _ctrTextBoxNewPassword1.UseSelectable = true;
            _ctrTextBoxNewPassword1.UseSystemPasswordChar = true;
            _ctrTextBoxNewPassword1.TextChanged += OnTextBox_TextChanged;
            _ctrTextBoxNewPassword1.Click += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxNewPassword1.Enter += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxNewPassword1.KeyPress += OnTextBox_KeyPress;
            // 
            // _ctrLabel2
            // 
            _ctrLabel2.AutoSize = true;
            _ctrLabel2.BackColor = Color.White;
            _ctrLabel2.Dock = DockStyle.Fill;
            _ctrLabel2.Font = new Font("Segoe UI Light", 14F);
            _ctrLabel2.Location = new Point(3, 0);
            _ctrLabel2.Name = "_ctrLabel2";
            _ctrLabel2.Size = new Size(185, 39);
            _ctrLabel2.TabIndex = 29;
            _ctrLabel2.Text = "Old Password:";
            _ctrLabel2.TextAlign = ContentAlignment.TopRight;
            // 
            // _ctrReqLabelOldPassword
            // 
            _ctrReqLabelOldPassword.Location = new Point(541, 0);
            _ctrReqLabelOldPassword.Margin = new Padding(0);
            _ctrReqLabelOldPassword.Name = "_ctrReqLabelOldPassword";
            _ctrReqLabelOldPassword.Size = new Size(18, 24);
            _ctrReqLabelOldPassword.TabIndex = 30;
            _ctrReqLabelOldPassword.TabStop = false;
            _ctrReqLabelOldPassword.ToolTipIcon = ToolTipIcon.None;
            // 
            // _ctrReqLabelNewPassword1
            // 
            _ctrReqLabelNewPassword1.Location = new Point(541, 39);
            _ctrReqLabelNewPassword1.Margin = new Padding(0);
            _ctrReqLabelNewPassword1.Name = "_ctrReqLabelNewPassword1";
            _ctrReqLabelNewPassword1.Size = new Size(18, 24);
            _ctrReqLabelNewPassword1.TabIndex = 33;
            _ctrReqLabelNewPassword1.TabStop = false;
            _ctrReqLabelNewPassword1.ToolTipIcon = ToolTipIcon.None;
            // 
            // _ctrTextBoxNewPassword2
            // 
            _ctrTextBoxNewPassword2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            _ctrTextBoxNewPassword2.Lines = new string[0];
            _ctrTextBoxNewPassword2.Location = new Point(194, 81);
            _ctrTextBoxNewPassword2.MaxLength = 32767;
            _ctrTextBoxNewPassword2.Name = "_ctrTextBoxNewPassword2";
            _ctrTextBoxNewPassword2.PasswordChar = '●';
            _ctrTextBoxNewPassword2.ScrollBars = ScrollBars.None;
            _ctrTextBoxNewPassword2.SelectedText = "";
            _ctrTextBoxNewPassword2.Size = new Size(344, 23);
            _ctrTextBoxNewPassword2.TabIndex = 34;
            _ctrTextBoxNewPassword2.UseSelectable = true;
            _ctrTextBoxNewPassword2.UseSystemPasswordChar = true;
            _ctrTextBoxNewPassword2.TextChanged += OnTextBox_TextChanged;
            _ctrTextBoxNewPassword2.Click += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxNewPassword2.Enter += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxNewPassword2.KeyPress += OnTextBox_KeyPress;
            // 
            // _ctrLabel4
            // 
            _ctrLabel4.AutoSize = true;
            _ctrLabel4.BackColor = Color.White;
            _ctrLabel4.Dock = DockStyle.Fill;
            _ctrLabel4.Font = new Font("Segoe UI Light", 14F);
            _ctrLabel4.Location = new Point(3, 78);
            _ctrLabel4.Name = "_ctrLabel4";
            _ctrLabel4.Size = new Size(185, 40);
            _ctrLabel4.TabIndex = 35;
            _ctrLabel4.Text = "Confirm Password:";
            _ctrLabel4.TextAlign = ContentAlignment.TopRight;
            // 
            // _ctrReqLabelNewPassword2
            // 
            _ctrReqLabelNewPassword2.Location = new Point(541, 78);
            _ctrReqLabelNewPassword2.Margin = new Padding(0);
            _ctrReqLabelNewPassword2.Name = "_ctrReqLabelNewPassword2";
            _ctrReqLabelNewPassword2.Size = new Size(18, 24);
            _ctrReqLabelNewPassword2.TabIndex = 36;
            _ctrReqLabelNewPassword2.TabStop = false;
            _ctrReqLabelNewPassword2.ToolTipIcon = ToolTipIcon.None;
            // 
            // _ctrTextBoxOldPassword
            // 
            _ctrTextBoxOldPassword.Dock = DockStyle.Top;
            _ctrTextBoxOldPassword.Lines = new string[0];
            _ctrTextBoxOldPassword.Location = new Point(194, 3);
            _ctrTextBoxOldPassword.MaxLength = 32767;
            _ctrTextBoxOldPassword.Name = "_ctrTextBoxOldPassword";
            _ctrTextBoxOldPassword.PasswordChar = '●';
            _ctrTextBoxOldPassword.ScrollBars = ScrollBars.None;
            _ctrTextBoxOldPassword.SelectedText = "";
            _ctrTextBoxOldPassword.Size = new Size(344, 23);
            _ctrTextBoxOldPassword.TabIndex = 28;
            _ctrTextBoxOldPassword.UseSelectable = true;
            _ctrTextBoxOldPassword.UseSystemPasswordChar = true;
            _ctrTextBoxOldPassword.TextChanged += OnTextBox_TextChanged;
            _ctrTextBoxOldPassword.Click += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxOldPassword.Enter += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxOldPassword.KeyPress += OnTextBox_KeyPress;
            // 
            // _ctrLoadingLabel
            // 
            _ctrLoadingLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));

            _ctrLoadingLabel.Location = new Point(268, 232);
            _ctrLoadingLabel.Maximum = 100;
            _ctrLoadingLabel.Minimum = 15;
            _ctrLoadingLabel.Name = "_ctrLoadingLabel";
            _ctrLoadingLabel.Size = new Size(46, 46);
            _ctrLoadingLabel.TabIndex = 47;
            _ctrLoadingLabel.TabStop = false;
            _ctrLoadingLabel.UseSelectable = true;
            _ctrLoadingLabel.Value = 70;
            _ctrLoadingLabel.Visible = false;
            // 
            // _ctrButtonChange
            // 
            _ctrButtonChange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _ctrButtonChange.Enabled = false;
            _ctrButtonChange.FontSize = MetroButtonSize.Tall;
            _ctrButtonChange.FontWeight = MetroButtonWeight.Light;
            _ctrButtonChange.Location = new Point(320, 232);
            _ctrButtonChange.Name = "_ctrButtonChange";
            _ctrButtonChange.Size = new Size(125, 46);
            _ctrButtonChange.TabIndex = 45;
            _ctrButtonChange.Text = "Change";
            _ctrButtonChange.UseSelectable = true;
            _ctrButtonChange.Click += OnButtonChange_Click;
            // 
            // _ctrButtonCancel
            // 
            _ctrButtonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _ctrButtonCancel.FontSize = MetroButtonSize.Tall;
            _ctrButtonCancel.FontWeight = MetroButtonWeight.Light;
            _ctrButtonCancel.Location = new Point(451, 232);
            _ctrButtonCancel.Name = "_ctrButtonCancel";
            _ctrButtonCancel.Size = new Size(125, 46);
            _ctrButtonCancel.TabIndex = 46;
            _ctrButtonCancel.Text = "Cancel";
            _ctrButtonCancel.UseSelectable = true;
            _ctrButtonCancel.Click += OnButtonCancel_Click;
            // 
            // _ctrLabel1
            // 
            _ctrLabel1.BackColor = Color.White;
            _ctrLabel1.Font = new Font("Segoe UI Light", 14F);
            _ctrLabel1.Location = new Point(23, 17);
            _ctrLabel1.Name = "_ctrLabel1";
            _ctrLabel1.Size = new Size(569, 55);
            _ctrLabel1.TabIndex = 44;
            _ctrLabel1.Text = "Enter your current and new VPN Shield passwords.";
            // 
            // MetroChangePasswordDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(626, 301);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(_ctrLoadingLabel);
            Controls.Add(_ctrButtonChange);
            Controls.Add(_ctrButtonCancel);
            Controls.Add(_ctrLabel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Movable = false;
            Name = "MetroChangePasswordDialog";
            Resizable = false;
            ShowIcon = false;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// ShowLoading and HideLoading always switch the spinner and the Change button together,
        /// and they are reached through BeginInvoke.
        /// </summary>
        private void ShowLoading()
        {
            _ctrLoadingLabel.Visible = true;
            _ctrButtonChange.Enabled = false;
        }

        private void HideLoading()
        {
            _ctrLoadingLabel.Visible = false;
            _ctrButtonChange.Enabled = true;
        }

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _ctrLabel3;
        private MetroFramework.Controls.MetroTextBox _ctrTextBoxNewPassword1;
        private Label _ctrLabel2;
        private RequiredLabel _ctrReqLabelOldPassword;
        private RequiredLabel _ctrReqLabelNewPassword1;
        private MetroFramework.Controls.MetroTextBox _ctrTextBoxNewPassword2;
        private Label _ctrLabel4;
        private RequiredLabel _ctrReqLabelNewPassword2;
        private MetroFramework.Controls.MetroTextBox _ctrTextBoxOldPassword;
        private MetroFramework.Controls.MetroProgressSpinner _ctrLoadingLabel;
        private MetroFramework.Controls.MetroButton _ctrButtonChange;
        private MetroFramework.Controls.MetroButton _ctrButtonCancel;
        private Label _ctrLabel1;
    }
}
