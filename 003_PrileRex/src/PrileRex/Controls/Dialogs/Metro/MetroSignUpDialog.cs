/*
 * Runs a sign-up dialog that collects a user name, a password typed twice and an email. It enables
 * Register only while the name and password checks pass and both passwords match, then sends the
 * name, password and email to PrileRexApi.Register on a background task. The constructor builds
 * the controls, sets hints and analytics, localizes the text, then focuses the user name box. A
 * Register click shows a spinner and waits for the call or a timeout from Settings. It then closes
 * with OK or shows an error message chosen from the returned error code. Every text box shows the
 * virtual keyboard on focus or click, and closing hides it again.
 */
using System;


using System.ComponentModel;

using System.Drawing;

using System.Globalization;




using System.Threading.Tasks;

using System.Windows.Forms;

using MetroFramework;

using MetroFramework.Controls;

using PrileRex.Common.Models.ApiServer;

using PrileRex.Common.Models.ApiServer.Enums;

using PrileRex.Controls.Common;

using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Dialogs.Metro

{
    public class MetroSignUpDialog : MetroBaseDialog

    {

        private IContainer components;

        private RequiredLabel _ctrReqLabelUserName;

        private Label _ctrLabel2;

        private MetroTextBox _ctrTextBoxUserName;

        private Label _ctrLabel1;

        private RequiredLabel _ctrReqLabelPassword1;

        private Label _ctrLabel3;

        private MetroTextBox _ctrTextBoxPassword1;

        private RequiredLabel _ctrReqLabelPassword2;

        private Label _ctrLabel4;

        private MetroTextBox _ctrTextBoxPassword2;

        private Label _ctrLabel5;

        private MetroTextBox _ctrTextBoxEmail;

        private MetroProgressSpinner _ctrLoadingLabel;

        private MetroButton _ctrButtonRegister;

        private MetroButton _ctrButtonCancel;

        private TableLayoutPanel tableLayoutPanel1;

        public MetroSignUpDialog()

        {

            InitializeComponent();

            Initialize();

            Localize();

            ActiveControl = _ctrTextBoxUserName;

        }

        #region Private Members
        private string UserName
        {
            // Only the user name is null-guarded and trimmed, so "  bob " becomes "bob"; passwords
            // and email are used exactly as typed.
            get { return (_ctrTextBoxUserName.Text ?? string.Empty).Trim(); }
        }

        private string Password1
        {
            get { return _ctrTextBoxPassword1.Text; }
        }

        private string Password2
        {
            get { return _ctrTextBoxPassword2.Text; }
        }

        private string Email
        {
            get { return _ctrTextBoxEmail.Text; }
        }

        private bool IsValidUserNameAndPasswords
        {
            get
            {
                // Email plays no part here, so an empty email still allows Register. Password2 is
                // only compared for equality and is never sent to the server.
                return 
                    ValidatorHelper.IsValidLogin(UserName) &&
                    ValidatorHelper.IsValidPassword(Password1) && 
                    Password1 == Password2;
            }
        }

        private void Initialize()
        {
            _ctrReqLabelUserName.SetHint(Strings.EnterUserName, Strings.HintUserName);
            _ctrReqLabelPassword1.SetHint(Strings.EnterPassword, Strings.HintPassword);
            _ctrReqLabelPassword2.SetHint(Strings.ConfirmPassword, Strings.HintPassword);
            CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("MetroSignUpScreen");
        }

        private void Localize()
        {
            _ctrLabel1.Text = Strings.NewAccountHelp;

            _ctrLabel2.Text = Strings.UserNameLabel;

            _ctrLabel3.Text = Strings.PasswordLabel;

            _ctrLabel5.Text = Strings.EmailLabel;

            _ctrLabel4.Text = Strings.ConfirmPasswordLabel;

            _ctrButtonRegister.Text = Strings.Register;

            _ctrButtonCancel.Text = Strings.Cancel;

            // Right-to-left layout applies only for the exact ar-SA culture; another Arabic
            // culture such as ar-EG keeps left-to-right.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }

        }

        #endregion

        #region Control Events

        /// <summary>
        /// Despite its name, this handler is wired to Click and Enter on all four text boxes, so
        /// the keyboard appears for every field.
        /// </summary>
        private void _ctrTextBoxUserName_GotFocus(object sender, EventArgs e)
        {
            VirtualkeyboardManager.ShowKeyboard();
        }

        private void OnTextBox_TextChanged(object sender, EventArgs e)
        {
            // The email box has no TextChanged hookup, so editing the email never changes the
            // button state.
            _ctrButtonRegister.Enabled = IsValidUserNameAndPasswords;
        }

        private void OnTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits only while Register is enabled, which keeps the same validation as
            // clicking it; Escape cancels from any text box.
            if (e.KeyChar == '\r' && _ctrButtonRegister.Enabled)
            {
                OnButtonRegister_Click(_ctrButtonRegister, EventArgs.Empty);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
            }
        }

        private async void OnButtonRegister_Click(object sender, EventArgs e)
        {
            Error error = null;
            var completed = false;
            try
            {
                // BeginInvoke queues the spinner and button changes on the UI message loop rather
                // than running them inline.
                BeginInvoke(
                    new Action(
                        delegate
                        {
                            _ctrLoadingLabel.Visible = true;
                            _ctrButtonRegister.Enabled = false;
                        }));

                // The fields are read on the UI thread and passed as state, so the task never
                // touches controls. Index 0 is the name, 1 the password and 2 the email. The error
                // is captured by the closure and filled through ref.
                Task task = Task.Factory.StartNew(
                    state =>
                    {
                        var fields = (string[]) state;
                        PrileRexApi.Register(fields[0], fields[1], fields[2], ref error);
                    },
                    new[] {UserName, Password1, Email});

                // Completion counts only if the task finishes before the timeout and without an
                // exception; WhenAny does not cancel the call on timeout.
                completed = await Task.WhenAny(task, Task.Delay(Settings.WaitToServerResponseTimeout)) == task && !task.IsFaulted;
            }
            finally
            {
                // The finally block hides the spinner and re-enables Register whether the wait
                // succeeded, timed out or threw.
                BeginInvoke(
                    new Action(
                        delegate
                        {
                            _ctrLoadingLabel.Visible = false;
                            _ctrButtonRegister.Enabled = true;
                        }));
            }

            if (completed && error == null)
            {
                Close(DialogResult.OK);
            }
            else
            {
                // A timeout, a fault or any other error code keeps this template message with the
                // user name inserted. Only the login-taken and email-taken codes replace it.
                string message = String.Format(CultureInfo.InvariantCulture,
                    Strings.RegisterUserFailTplMessage, UserName);

                if (error != null && error.Code == GenericError.Login_already_used)
                {
                    message = Strings.RegisterUserFailMessageLogin;
                }
                else if (error != null && error.Code == GenericError.Email_already_used)
                {
                    message = Strings.RegisterUserFailMessageEmail;
                }

                MetroMessageBox.Show(this, message, Strings.RegisterUserTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        #endregion

        protected override void OnClosed(EventArgs e)
        {
            // Runs on every close path, whether OK, Cancel or the window being closed, so the
            // keyboard never outlives the dialog.
            VirtualkeyboardManager.HideKeyboard();
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)

        {

            if (disposing && components != null)

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }

        /// <summary>
        /// Lays each field out in a 3-column, 4-row table of label, text box and required marker.
        /// Register starts disabled until the text checks pass, and the spinner stays hidden until
        /// a Register click.
        /// </summary>
        private void InitializeComponent()

        {

            this._ctrReqLabelUserName = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrTextBoxUserName = new MetroFramework.Controls.MetroTextBox();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this._ctrReqLabelPassword1 = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLabel3 = new System.Windows.Forms.Label();
            this._ctrTextBoxPassword1 = new MetroFramework.Controls.MetroTextBox();
            this._ctrReqLabelPassword2 = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLabel4 = new System.Windows.Forms.Label();
            this._ctrTextBoxPassword2 = new MetroFramework.Controls.MetroTextBox();
            this._ctrLabel5 = new System.Windows.Forms.Label();
            this._ctrTextBoxEmail = new MetroFramework.Controls.MetroTextBox();
            this._ctrLoadingLabel = new MetroFramework.Controls.MetroProgressSpinner();
            this._ctrButtonRegister = new MetroFramework.Controls.MetroButton();
            this._ctrButtonCancel = new MetroFramework.Controls.MetroButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctrReqLabelUserName
            // 
            this._ctrReqLabelUserName.Location = new System.Drawing.Point(546, 0);
            this._ctrReqLabelUserName.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelUserName.Name = "_ctrReqLabelUserName";
            this._ctrReqLabelUserName.Size = new System.Drawing.Size(18, 24);
            this._ctrReqLabelUserName.TabIndex = 30;
            this._ctrReqLabelUserName.TabStop = false;
            this._ctrReqLabelUserName.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLabel2.BackColor = System.Drawing.Color.White;
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel2.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel2.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(187, 39);
            this._ctrLabel2.TabIndex = 29;
            this._ctrLabel2.Text = "User name:";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrTextBoxUserName
            // 
            this._ctrTextBoxUserName.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrTextBoxUserName.Lines = new string[0];
            this._ctrTextBoxUserName.Location = new System.Drawing.Point(196, 3);
            this._ctrTextBoxUserName.MaxLength = 32767;
            this._ctrTextBoxUserName.Name = "_ctrTextBoxUserName";
            this._ctrTextBoxUserName.PasswordChar = '\0';
            this._ctrTextBoxUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxUserName.SelectedText = "";
            this._ctrTextBoxUserName.Size = new System.Drawing.Size(347, 23);
            this._ctrTextBoxUserName.TabIndex = 28;
            this._ctrTextBoxUserName.UseSelectable = true;
            this._ctrTextBoxUserName.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxUserName.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxUserName.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLabel1
            // 
            this._ctrLabel1.BackColor = System.Drawing.Color.White;
            this._ctrLabel1.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel1.Location = new System.Drawing.Point(23, 17);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Size = new System.Drawing.Size(566, 86);
            this._ctrLabel1.TabIndex = 27;
            this._ctrLabel1.Text = "Enter user name and password for your new PrileRex account. We also recommend us" +
                "ing valid email address to recover your password in case it is lost.";
            // 
            // _ctrReqLabelPassword1
            // 
            this._ctrReqLabelPassword1.Location = new System.Drawing.Point(546, 39);
            this._ctrReqLabelPassword1.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelPassword1.Name = "_ctrReqLabelPassword1";
            this._ctrReqLabelPassword1.Size = new System.Drawing.Size(18, 24);
            this._ctrReqLabelPassword1.TabIndex = 33;
            this._ctrReqLabelPassword1.TabStop = false;
            this._ctrReqLabelPassword1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            // 
            // _ctrLabel3
            // 
            this._ctrLabel3.AutoSize = true;
            this._ctrLabel3.BackColor = System.Drawing.Color.White;
            this._ctrLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel3.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel3.Location = new System.Drawing.Point(3, 39);
            this._ctrLabel3.Name = "_ctrLabel3";
            this._ctrLabel3.Size = new System.Drawing.Size(187, 39);
            this._ctrLabel3.TabIndex = 32;
            this._ctrLabel3.Text = "Password:";
            this._ctrLabel3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrTextBoxPassword1
            // 
            this._ctrTextBoxPassword1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrTextBoxPassword1.Lines = new string[0];
            this._ctrTextBoxPassword1.Location = new System.Drawing.Point(196, 42);
            this._ctrTextBoxPassword1.MaxLength = 32767;
            this._ctrTextBoxPassword1.Name = "_ctrTextBoxPassword1";
            this._ctrTextBoxPassword1.PasswordChar = '●';
            this._ctrTextBoxPassword1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxPassword1.SelectedText = "";
            this._ctrTextBoxPassword1.Size = new System.Drawing.Size(347, 23);
            this._ctrTextBoxPassword1.TabIndex = 29;
            this._ctrTextBoxPassword1.UseSelectable = true;
            this._ctrTextBoxPassword1.UseSystemPasswordChar = true;
            this._ctrTextBoxPassword1.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxPassword1.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword1.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrReqLabelPassword2
            // 
            this._ctrReqLabelPassword2.Location = new System.Drawing.Point(546, 78);
            this._ctrReqLabelPassword2.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelPassword2.Name = "_ctrReqLabelPassword2";
            this._ctrReqLabelPassword2.Size = new System.Drawing.Size(18, 24);
            this._ctrReqLabelPassword2.TabIndex = 36;
            this._ctrReqLabelPassword2.TabStop = false;
            this._ctrReqLabelPassword2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            // 
            // _ctrLabel4
            // 
            this._ctrLabel4.AutoSize = true;
            this._ctrLabel4.BackColor = System.Drawing.Color.White;
            this._ctrLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel4.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel4.Location = new System.Drawing.Point(3, 78);
            this._ctrLabel4.Name = "_ctrLabel4";
            this._ctrLabel4.Size = new System.Drawing.Size(187, 39);
            this._ctrLabel4.TabIndex = 35;
            this._ctrLabel4.Text = "Confirm Password:";
            this._ctrLabel4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrTextBoxPassword2
            // 
            this._ctrTextBoxPassword2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrTextBoxPassword2.Lines = new string[0];
            this._ctrTextBoxPassword2.Location = new System.Drawing.Point(196, 81);
            this._ctrTextBoxPassword2.MaxLength = 32767;
            this._ctrTextBoxPassword2.Name = "_ctrTextBoxPassword2";
            this._ctrTextBoxPassword2.PasswordChar = '●';
            this._ctrTextBoxPassword2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxPassword2.SelectedText = "";
            this._ctrTextBoxPassword2.Size = new System.Drawing.Size(347, 23);
            this._ctrTextBoxPassword2.TabIndex = 30;
            this._ctrTextBoxPassword2.UseSelectable = true;
            this._ctrTextBoxPassword2.UseSystemPasswordChar = true;
            this._ctrTextBoxPassword2.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxPassword2.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword2.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLabel5
            // 
            this._ctrLabel5.AutoSize = true;
            this._ctrLabel5.BackColor = System.Drawing.Color.White;
            this._ctrLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel5.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel5.Location = new System.Drawing.Point(3, 117);
            this._ctrLabel5.Name = "_ctrLabel5";
            this._ctrLabel5.Size = new System.Drawing.Size(187, 41);
            this._ctrLabel5.TabIndex = 38;
            this._ctrLabel5.Text = "Email:";
            this._ctrLabel5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrTextBoxEmail
            // 
            this._ctrTextBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrTextBoxEmail.Lines = new string[0];
            this._ctrTextBoxEmail.Location = new System.Drawing.Point(196, 120);
            this._ctrTextBoxEmail.MaxLength = 32767;
            this._ctrTextBoxEmail.Name = "_ctrTextBoxEmail";
            this._ctrTextBoxEmail.PasswordChar = '\0';
            this._ctrTextBoxEmail.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxEmail.SelectedText = "";
            this._ctrTextBoxEmail.Size = new System.Drawing.Size(347, 23);
            this._ctrTextBoxEmail.TabIndex = 31;
            this._ctrTextBoxEmail.UseSelectable = true;
            this._ctrTextBoxEmail.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxEmail.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLoadingLabel.Location = new System.Drawing.Point(268, 295);
            this._ctrLoadingLabel.Maximum = 100;
            this._ctrLoadingLabel.Minimum = 15;
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(46, 46);
            this._ctrLoadingLabel.TabIndex = 42;
            this._ctrLoadingLabel.TabStop = false;
            this._ctrLoadingLabel.UseSelectable = true;
            this._ctrLoadingLabel.Value = 70;
            this._ctrLoadingLabel.Visible = false;
            // 
            // _ctrButtonRegister
            // 
            this._ctrButtonRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonRegister.Enabled = false;
            this._ctrButtonRegister.FontSize = MetroFramework.MetroButtonSize.Tall;
            this._ctrButtonRegister.FontWeight = MetroFramework.MetroButtonWeight.Light;
            this._ctrButtonRegister.Location = new System.Drawing.Point(320, 295);
            this._ctrButtonRegister.Name = "_ctrButtonRegister";
            this._ctrButtonRegister.Size = new System.Drawing.Size(125, 46);
            this._ctrButtonRegister.TabIndex = 32;
            this._ctrButtonRegister.Text = "Register";
            this._ctrButtonRegister.UseSelectable = true;
            this._ctrButtonRegister.Click += new System.EventHandler(this.OnButtonRegister_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonCancel.FontSize = MetroFramework.MetroButtonSize.Tall;
            this._ctrButtonCancel.FontWeight = MetroFramework.MetroButtonWeight.Light;
            this._ctrButtonCancel.Location = new System.Drawing.Point(451, 295);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(125, 46);
            this._ctrButtonCancel.TabIndex = 33;
            this._ctrButtonCancel.Text = "Cancel";
            this._ctrButtonCancel.UseSelectable = true;
            this._ctrButtonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.37037F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 64.62963F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxPassword1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._ctrReqLabelUserName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxEmail, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._ctrReqLabelPassword1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxPassword2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._ctrReqLabelPassword2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxUserName, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(28, 106);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(575, 158);
            this.tableLayoutPanel1.TabIndex = 43;
            // 
            // MetroSignUpDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 364);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._ctrLoadingLabel);
            this.Controls.Add(this._ctrButtonRegister);
            this.Controls.Add(this._ctrButtonCancel);
            this.Controls.Add(this._ctrLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Movable = false;
            this.Name = "MetroSignUpDialog";
            this.Resizable = false;
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }

}
