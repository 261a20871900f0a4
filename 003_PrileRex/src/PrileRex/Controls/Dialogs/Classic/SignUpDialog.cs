/*
 * A modal sign-up form. The constructor builds the layout, sets requirement hints, records a
 * screen view and localizes the text. Each edit to the user name or either password box re-checks
 * the input, and Register is enabled only when the trimmed user name and the first password pass
 * validation and both passwords match. Register sends the user name, first password and email to
 * the API on a background task. It blocks the UI thread up to a timeout while a loading label
 * shows, then closes with OK or shows an error box. Enter in any text box acts as Register when
 * that button is enabled, and Escape acts as Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Models.ApiServer.Enums;
using PrileRex.Controls.Common;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Dialogs.Classic
{
	public class SignUpDialog : BaseDialog
	{
		#region Fields

		private TableLayoutPanel _ctrLayout;
		private Label _ctrLabel2;
		private Label _ctrLabel3;
		private Button _ctrButtonRegister;
		private Button _ctrButtonCancel;
		private TextBox _ctrTextBoxUserName;
		private TextBox _ctrTextBoxPassword1;
		private TextBox _ctrTextBoxEmail;
		private Label _ctrLabel5;
		private Label _ctrLabel1;
		private Label _ctrLabel4;
		private TextBox _ctrTextBoxPassword2;
		private LoadingLabel _ctrLoadingLabel;
		private RequiredLabel _ctrReqLabelUserName;
		private RequiredLabel _ctrReqLabelPassword1;
		private RequiredLabel _ctrReqLabelPassword2;
		private IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		///     Default constructor.
		/// </summary>
		public SignUpDialog()
		{
			// Must run first, because Initialize and Localize use the controls it creates.
			InitializeComponent();
			Initialize();
			Localize();
		}

		#endregion

		#region Non-public properties

		/// <summary>
		///     Gets the user name.
		/// </summary>
		private string UserName
		{
			// Only the user name is trimmed; the passwords and the email are sent exactly as
			// typed.
			get { return (_ctrTextBoxUserName.Text ?? string.Empty).Trim(); }
		}

		/// <summary>
		///     Gets the password 1.
		/// </summary>
		private string Password1
		{
			get { return _ctrTextBoxPassword1.Text; }
		}

		/// <summary>
		///     Gets the password 2.
		/// </summary>
		private string Password2
		{
			get { return _ctrTextBoxPassword2.Text; }
		}

		/// <summary>
		///     Gets the email.
		/// </summary>
		private string Email
		{
			get { return _ctrTextBoxEmail.Text; }
		}

		/// <summary>
		///     Gets a value indicating whether the valid user name and passwords.
		/// </summary>
		private bool IsValidUserNameAndPasswords
		{
			get
			{
				// Email plays no part here, so an empty email never disables Register. The
				// password match uses string ==, which is ordinal and case-sensitive.
				return ValidatorHelper.IsValidLogin(UserName)
				       && ValidatorHelper.IsValidPassword(Password1)
				       && Password1 == Password2;
			}
		}

		#endregion

		#region Non-public methods

		/// <summary>
		///     Initializes instance.
		/// </summary>
		private void Initialize()
		{
			//
			// Requirements.
			//

			_ctrReqLabelUserName.SetHint(Strings.EnterUserName, Strings.HintUserName);
			_ctrReqLabelPassword1.SetHint(Strings.EnterPassword, Strings.HintPassword);
			_ctrReqLabelPassword2.SetHint(Strings.ConfirmPassword, Strings.HintPassword);

			CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("SignUpScreen");
		}

		/// <summary>
		///     Localizes user interface.
		/// </summary>
		private void Localize()
		{
			//
			// Labels.
			//
			_ctrLabel1.Text = Strings.NewAccountHelp;
			_ctrLabel2.Text = Strings.UserNameLabel;
			_ctrLabel3.Text = Strings.PasswordLabel;
			_ctrLabel5.Text = Strings.EmailLabel;
			_ctrLabel4.Text = Strings.ConfirmPasswordLabel;

			//
			// Buttons.
			//
			_ctrButtonRegister.Text = Strings.Register;
			_ctrButtonCancel.Text = Strings.Cancel;

			//
			// Sign up dialog.
			// 
			Text = Strings.SignUp;

			//
			// Arabic Right-to-left layout
			//

			if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
			{
				RightToLeft = RightToLeft.Yes;
				// RightToLeftLayout mirrors a form only while RightToLeft is Yes, so both are set
				// together.
				RightToLeftLayout = true;
			}
		}

		/// <summary>
		///     Textbox TextChanged event handler.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTextBox_TextChanged(object sender, EventArgs e)
		{
			// Only the user name and password boxes raise this handler; the email box wires
			// KeyPress alone.
			_ctrButtonRegister.Enabled = IsValidUserNameAndPasswords;
		}

		/// <summary>
		///     Textbox KeyPress event handler.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter goes through the Enabled check, so the keyboard path cannot register input
			// that failed validation.
			if (e.KeyChar == '\r' && _ctrButtonRegister.Enabled)
			{
				OnButtonRegister_Click(_ctrButtonRegister, EventArgs.Empty);
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
			}
		}

		/// <summary>
		///     Register button Click event handler.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnButtonRegister_Click(object sender, EventArgs e)
		{
			// The lambda captures error and passes it by ref, so the worker writes its result into
			// this local. completed stays false on a timeout or an exception.
			Error error = null;
			var completed = false;

			//Preparing context and message for communication with API server
			//Toggling loading
			try
			{
				this.ToggleLoading(_ctrLoadingLabel, Strings.RegisterUserLoadMessage);

				//Communication with API Server
				var task = Task.Factory.StartNew(state =>
							{
								// The values are read on the UI thread and handed over as state in
								// the order user name, password, email, so the worker never
								// touches the controls.
								var userNamePasswordAndEmail = (string[])state;
								TorvarelApi.Register(userNamePasswordAndEmail[0], userNamePasswordAndEmail[1], userNamePasswordAndEmail[2], ref error);
							}, new [] { UserName, Password1, Email });

				try
				{
					// Blocks the UI thread for up to the timeout and returns false if it expires.
					// A faulted task throws AggregateException here, which the outer catch
					// handles.
					completed = task.Wait(Settings.WaitToServerResponseTimeout);
				}
				finally
				{
					// Disposing a task that has not finished throws, so a timed-out task is left
					// running and may still set error later.
					if (task.IsCompleted)
						task.Dispose();
				}
			}
			catch (AggregateException ex)
			{
				State.HandleException(ex);
			}
			finally
			{
				//Toggling of loading disabled
				this.ToggleLoading(_ctrLoadingLabel);
			}

			// Success needs both: the wait finished in time and the API reported no error.
			if (completed && error == null)
			{
				Close(DialogResult.OK);
			}
			else
			{
				// This is the fallback message, used for a timeout, an exception or any error code
				// other than the two below. For example, a timeout leaves completed false and
				// shows this template with the user name.
				var errorMessage = string.Format(CultureInfo.InvariantCulture, Strings.RegisterUserFailTplMessage, UserName);

				// The success case was taken above, so in this branch completed means error is
				// non-null and error.Code can be read.
				if (completed && error.Code == GenericError.LoginRegistered)
				{
					errorMessage = Strings.RegisterUserFailMessageLogin;
				}
				else if (completed && error.Code == GenericError.EmailRegistered)
				{
					errorMessage = Strings.RegisterUserFailMessageEmail;
				}

				MessageBox.Show(this,
				                errorMessage,
				                Strings.RegisterUserTitle,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
			}
		}

		/// <summary>
		///     Cancel button Click event handler.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnButtonCancel_Click(object sender, EventArgs e)
		{
			Close(DialogResult.Cancel);
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///     Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(SignUpDialog));
			_ctrLayout = new TableLayoutPanel();
			_ctrTextBoxPassword2 = new TextBox();
			_ctrLabel1 = new Label();
			_ctrLabel2 = new Label();
			_ctrLabel3 = new Label();
			_ctrButtonRegister = new Button();
			_ctrButtonCancel = new Button();
			_ctrTextBoxUserName = new TextBox();
			_ctrTextBoxPassword1 = new TextBox();
			_ctrTextBoxEmail = new TextBox();
			_ctrLabel5 = new Label();
			_ctrLabel4 = new Label();
			_ctrLoadingLabel = new LoadingLabel();
			_ctrReqLabelUserName = new RequiredLabel();
			_ctrReqLabelPassword1 = new RequiredLabel();
			_ctrReqLabelPassword2 = new RequiredLabel();
			_ctrLayout.SuspendLayout();
			SuspendLayout();
			//
			// _ctrLayout
			//
			_ctrLayout.ColumnCount = 6;
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 96F));
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 76F));
			_ctrLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			_ctrLayout.Controls.Add(_ctrTextBoxPassword2, 2, 3);
			_ctrLayout.Controls.Add(_ctrLabel1, 0, 0);
			_ctrLayout.Controls.Add(_ctrLabel2, 1, 1);
			_ctrLayout.Controls.Add(_ctrLabel3, 1, 2);
			_ctrLayout.Controls.Add(_ctrButtonRegister, 3, 6);
			_ctrLayout.Controls.Add(_ctrButtonCancel, 4, 6);
			_ctrLayout.Controls.Add(_ctrTextBoxUserName, 2, 1);
			_ctrLayout.Controls.Add(_ctrTextBoxPassword1, 2, 2);
			_ctrLayout.Controls.Add(_ctrTextBoxEmail, 2, 4);
			_ctrLayout.Controls.Add(_ctrLabel5, 1, 4);
			_ctrLayout.Controls.Add(_ctrLabel4, 1, 3);
			_ctrLayout.Controls.Add(_ctrLoadingLabel, 2, 5);
			_ctrLayout.Controls.Add(_ctrReqLabelUserName, 5, 1);
			_ctrLayout.Controls.Add(_ctrReqLabelPassword1, 5, 2);
			_ctrLayout.Controls.Add(_ctrReqLabelPassword2, 5, 3);
			_ctrLayout.Dock = DockStyle.Fill;
			_ctrLayout.Location = new Point(0, 0);
			_ctrLayout.Name = "_ctrLayout";
			_ctrLayout.RowCount = 7;
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			_ctrLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			_ctrLayout.Size = new Size(374, 218);
			_ctrLayout.TabIndex = 99;
			//
			// _ctrTextBoxPassword2
			//
			_ctrLayout.SetColumnSpan(_ctrTextBoxPassword2, 3);
			_ctrTextBoxPassword2.Location = new Point(144, 113);
			_ctrTextBoxPassword2.Name = "_ctrTextBoxPassword2";
			_ctrTextBoxPassword2.Size = new Size(207, 20);
			_ctrTextBoxPassword2.TabIndex = 2;
			_ctrTextBoxPassword2.UseSystemPasswordChar = true;
			_ctrTextBoxPassword2.TextChanged += OnTextBox_TextChanged;
			_ctrTextBoxPassword2.KeyPress += OnTextBox_KeyPress;
			//
			// _ctrLabel1
			//
			_ctrLayout.SetColumnSpan(_ctrLabel1, 5);
			_ctrLabel1.Dock = DockStyle.Fill;
			_ctrLabel1.Location = new Point(3, 0);
			_ctrLabel1.Name = "_ctrLabel1";
			_ctrLabel1.Padding = new Padding(3);
			_ctrLabel1.Size = new Size(348, 58);
			_ctrLabel1.TabIndex = 110;
			_ctrLabel1.Text = "Enter user name and password for your new VPN Shield account. We also recommend using valid email address to recover your password in case it is lost.";
			//
			// _ctrLabel2
			//
			_ctrLabel2.AutoSize = true;
			_ctrLabel2.Dock = DockStyle.Right;
			_ctrLabel2.Location = new Point(75, 58);
			_ctrLabel2.Name = "_ctrLabel2";
			_ctrLabel2.Size = new Size(63, 26);
			_ctrLabel2.TabIndex = 111;
			_ctrLabel2.Text = "User Name:";
			_ctrLabel2.TextAlign = ContentAlignment.MiddleRight;
			//
			// _ctrLabel3
			//
			_ctrLabel3.AutoSize = true;
			_ctrLabel3.Dock = DockStyle.Right;
			_ctrLabel3.Location = new Point(81, 84);
			_ctrLabel3.Name = "_ctrLabel3";
			_ctrLabel3.Size = new Size(57, 26);
			_ctrLabel3.TabIndex = 112;
			_ctrLabel3.Text = "Password:";
			_ctrLabel3.TextAlign = ContentAlignment.MiddleRight;
			//
			// _ctrButtonRegister
			//
			_ctrButtonRegister.Enabled = false;
			_ctrButtonRegister.Location = new Point(185, 191);
			_ctrButtonRegister.Name = "_ctrButtonRegister";
			_ctrButtonRegister.Size = new Size(90, 23);
			_ctrButtonRegister.TabIndex = 4;
			_ctrButtonRegister.Text = "Register";
			_ctrButtonRegister.UseVisualStyleBackColor = true;
			_ctrButtonRegister.Click += OnButtonRegister_Click;
			//
			// _ctrButtonCancel
			//
			_ctrLayout.SetColumnSpan(_ctrButtonCancel, 2);
			_ctrButtonCancel.Location = new Point(281, 191);
			_ctrButtonCancel.Name = "_ctrButtonCancel";
			_ctrButtonCancel.Size = new Size(90, 23);
			_ctrButtonCancel.TabIndex = 5;
			_ctrButtonCancel.Text = "Cancel";
			_ctrButtonCancel.UseVisualStyleBackColor = true;
			_ctrButtonCancel.Click += OnButtonCancel_Click;
			//
			// _ctrTextBoxUserName
			//
			_ctrLayout.SetColumnSpan(_ctrTextBoxUserName, 3);
			_ctrTextBoxUserName.Location = new Point(144, 61);
			_ctrTextBoxUserName.Name = "_ctrTextBoxUserName";
			_ctrTextBoxUserName.Size = new Size(207, 20);
			_ctrTextBoxUserName.TabIndex = 0;
			_ctrTextBoxUserName.TextChanged += OnTextBox_TextChanged;
			_ctrTextBoxUserName.KeyPress += OnTextBox_KeyPress;
			//
			// _ctrTextBoxPassword1
			//
			_ctrLayout.SetColumnSpan(_ctrTextBoxPassword1, 3);
			_ctrTextBoxPassword1.Location = new Point(144, 87);
			_ctrTextBoxPassword1.Name = "_ctrTextBoxPassword1";
			_ctrTextBoxPassword1.Size = new Size(207, 20);
			_ctrTextBoxPassword1.TabIndex = 1;
			_ctrTextBoxPassword1.UseSystemPasswordChar = true;
			_ctrTextBoxPassword1.TextChanged += OnTextBox_TextChanged;
			_ctrTextBoxPassword1.KeyPress += OnTextBox_KeyPress;
			//
			// _ctrTextBoxEmail
			//
			_ctrLayout.SetColumnSpan(_ctrTextBoxEmail, 3);
			_ctrTextBoxEmail.Location = new Point(144, 139);
			_ctrTextBoxEmail.Name = "_ctrTextBoxEmail";
			_ctrTextBoxEmail.Size = new Size(207, 20);
			_ctrTextBoxEmail.TabIndex = 3;
			_ctrTextBoxEmail.KeyPress += OnTextBox_KeyPress;
			//
			// _ctrLabel5
			//
			_ctrLabel5.AutoSize = true;
			_ctrLabel5.Dock = DockStyle.Right;
			_ctrLabel5.Location = new Point(103, 136);
			_ctrLabel5.Name = "_ctrLabel5";
			_ctrLabel5.Size = new Size(35, 26);
			_ctrLabel5.TabIndex = 114;
			_ctrLabel5.Text = "Email:";
			_ctrLabel5.TextAlign = ContentAlignment.MiddleRight;
			//
			// _ctrLabel4
			//
			_ctrLabel4.AutoSize = true;
			_ctrLabel4.Dock = DockStyle.Right;
			_ctrLabel4.Location = new Point(41, 110);
			_ctrLabel4.Name = "_ctrLabel4";
			_ctrLabel4.Size = new Size(97, 26);
			_ctrLabel4.TabIndex = 113;
			_ctrLabel4.Text = "Confirm Password:";
			_ctrLabel4.TextAlign = ContentAlignment.MiddleRight;
			//
			// _ctrLoadingLabel
			//
			_ctrLayout.SetColumnSpan(_ctrLoadingLabel, 3);
			_ctrLoadingLabel.Location = new Point(141, 162);
			_ctrLoadingLabel.Margin = new Padding(0);
			_ctrLoadingLabel.Name = "_ctrLoadingLabel";
			_ctrLoadingLabel.Size = new Size(204, 20);
			_ctrLoadingLabel.TabIndex = 115;
			_ctrLoadingLabel.Visible = false;
			//
			// _ctrReqLabelUserName
			//
			_ctrReqLabelUserName.Dock = DockStyle.Left;
			_ctrReqLabelUserName.Location = new Point(354, 58);
			_ctrReqLabelUserName.Margin = new Padding(0);
			_ctrReqLabelUserName.Name = "_ctrReqLabelUserName";
			_ctrReqLabelUserName.Size = new Size(18, 26);
			_ctrReqLabelUserName.TabIndex = 116;
			_ctrReqLabelUserName.ToolTipIcon = ToolTipIcon.Info;
			//
			// _ctrReqLabelPassword1
			//
			_ctrReqLabelPassword1.Dock = DockStyle.Left;
			_ctrReqLabelPassword1.Location = new Point(354, 84);
			_ctrReqLabelPassword1.Margin = new Padding(0);
			_ctrReqLabelPassword1.Name = "_ctrReqLabelPassword1";
			_ctrReqLabelPassword1.Size = new Size(18, 26);
			_ctrReqLabelPassword1.TabIndex = 117;
			_ctrReqLabelPassword1.ToolTipIcon = ToolTipIcon.Info;
			//
			// _ctrReqLabelPassword2
			//
			_ctrReqLabelPassword2.Dock = DockStyle.Left;
			_ctrReqLabelPassword2.Location = new Point(354, 110);
			_ctrReqLabelPassword2.Margin = new Padding(0);
			_ctrReqLabelPassword2.Name = "_ctrReqLabelPassword2";
			_ctrReqLabelPassword2.Size = new Size(18, 26);
			_ctrReqLabelPassword2.TabIndex = 118;
			_ctrReqLabelPassword2.ToolTipIcon = ToolTipIcon.Info;
			//
			// SignUpDialog
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(374, 218);
			Controls.Add(_ctrLayout);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SignUpDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Sign Up";
			_ctrLayout.ResumeLayout(false);
			_ctrLayout.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
