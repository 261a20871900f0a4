/*
 * Shows a modal sign-in form that enables Sign In only while the user name and password pass
 * validation. Sign In runs the login and subscribe calls on a worker task while the UI thread
 * blocks waiting for it. Success closes with OK; a timeout or error clears the password and shows
 * a failure message. Sign Up and the forgot link open child dialogs, and Cancel or Escape closes
 * with Cancel.
 */
#region Imports

using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using PrileRex.Controls.Common;
using PrileRex.Tools.Ui;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Models.ApiServer;

#endregion
namespace PrileRex.Controls.Dialogs.Classic
{
	public class SignInDialog : BaseDialog
	{
		#region Variables    
		#region Private    
		private TableLayoutPanel _ctrLayout;
		private Label _ctrLabel1;
		private Label _ctrLabel2;
		private Label _ctrLabel3;
		private Button _ctrButtonSignUp;
		private Button _ctrButtonSignIn;
		private Button _ctrButtonCancel;
		private TextBox _ctrTextBoxUserName;
		private TextBox _ctrTextBoxPassword;
		private Label _ctrLinkForgot;
		private LoadingLabel _ctrLoadingLabel;
		private RequiredLabel _ctrRequiredLabelUserName;
		private RequiredLabel _ctrRequiredLabelPassword;
		#endregion       
		#endregion       
		#region Properties       
		private String UserName
		{
			// Null text becomes empty before Trim, and surrounding spaces are dropped, so "  bob "
			// is sent as "bob".
			get { return (_ctrTextBoxUserName.Text ?? String.Empty).Trim(); }
		}

		private String Password
		{
			// Returned untrimmed, unlike UserName.
			get { return _ctrTextBoxPassword.Text; }
		}

		private Boolean IsValidUserNameAndPassword
		{
			get
			{
				return UserName.IsValid()
					&& ValidatorHelper.IsValidPassword(Password);
			}
		}
		#endregion
		#region Constructors
		public SignInDialog()
		{
			// Controls must exist before Initialize and Localize set their hints and text.
			InitializeComponent();

			Initialize();
			Localize();
		}
		#endregion
		#region Methods
		#region Private

		private void Initialize()
		{
			_ctrRequiredLabelUserName.SetHint(Strings.EnterUserName,
					   Strings.HintUserName);
			_ctrRequiredLabelPassword.SetHint(Strings.EnterPassword,
					   Strings.HintPassword);

			// Pre-fills the saved login; a changed Text raises TextChanged, which recomputes the
			// Sign In button state.
			_ctrTextBoxUserName.Text = Settings.AccLogin;
			AutoMeasurement.Client.TrackScreenView("SignInScreen");
		}

		private void Localize()
		{
			_ctrLabel1.Text = Strings.SignWithYourAccount;
			_ctrLabel2.Text = Strings.UserNameLabel;
			_ctrLabel3.Text = Strings.PasswordLabel;
			_ctrLinkForgot.Text = Strings.ForgotUserNameOrPassword;

			_ctrButtonSignUp.Text = Strings.SignUp;
			_ctrButtonSignIn.Text = Strings.SignIn;
			_ctrButtonCancel.Text = Strings.Cancel;

			Text = Strings.SignIn;
			// Exact culture match: only ar-SA switches to right-to-left, so other Arabic cultures
			// such as ar-EG keep left-to-right.
			if(System.Globalization.CultureInfo.CurrentUICulture
				.Equals(System.Globalization.CultureInfo.GetCultureInfo("ar-SA")))
			{
				RightToLeft = RightToLeft.Yes;
				RightToLeftLayout = true;
			}
		}
		#endregion
		#endregion
		#region Events
		#region Private

		private void OnTextBox_TextChanged(Object sender,
			EventArgs e)
		{
			_ctrButtonSignIn.Enabled = IsValidUserNameAndPassword;
		}

		private void OnTextBox_KeyPress(Object sender,
			KeyPressEventArgs e)
		{
			// Enter signs in only while the button is enabled, so the keyboard cannot skip
			// validation.
			if(e.KeyChar == '\r' && _ctrButtonSignIn.Enabled)
			{
				OnButtonSignIn_Click(_ctrButtonSignIn,
					EventArgs.Empty);
			}
			else if(e.KeyChar == (Char)Keys.Escape)
			{
				OnButtonCancel_Click(_ctrButtonCancel,
					EventArgs.Empty);
			}
		}

		private void OnForgotPassword_Click(Object sender,
			EventArgs e)
		{
			try
			{
				// The child dialog is modal over this one and disposed when closed; exceptions are
				// only written to debug output.
				using(var dialog = new RecoverPasswordDialog())
				{
					dialog.ShowDialog(this);
				}
			}
			catch(Exception)
			{
                Debug.WriteLine("Exception");
			}
		}

		private void OnButtonSignUp_Click(Object sender,
			EventArgs e)
		{
			try
			{
				using(var dialog = new SignUpDialog())
				{
					dialog.ShowDialog(this);
				}
			}
			catch(Exception)
			{
                Debug.WriteLine("Exception");
			}
		}

		private void OnButtonSignIn_Click(Object sender,
			EventArgs e)
		{
			var error = default(Error);
			var completed = false;

			try
			{
				this.ToggleLoading(_ctrLoadingLabel,
					Strings.SignInLoadMessage);

				// Values are read on the UI thread and passed as task state, so the worker never
				// touches the text boxes.
				var items = new String[] { UserName, Password };

				var task = Task.Factory.StartNew(state =>
				{
					var values = (String[])state;
					// Subscribe runs only after a successful login; either call may set error
					// through the captured variable.
					var loggedIn = TorvarelApi.Login(values[0], values[1], ref error);
					if(loggedIn)
						TorvarelApi.Subscribe(ref error);
				}, items);

				try
				{
					// Blocks for up to twice the configured timeout, e.g. a 10-second setting
					// waits 20 seconds; false means the task had not finished.
					completed = task.Wait(Settings.WaitToServerResponseTimeout +
						Settings.WaitToServerResponseTimeout);
				}
				finally
				{
					// A task that is still running is left undisposed.
					if(task.IsCompleted)
						task.Dispose();
				}
			}
			catch(AggregateException ex)
			{
				// Wait throws AggregateException when the task faulted, leaving completed false.
				State.HandleException(ex);
			}
			finally
			{
				// Runs on every path so the loading indicator is hidden again.
				this.ToggleLoading(_ctrLoadingLabel);
			}
			// Success needs a finished task and no error; a timeout counts as failure.
			if(completed && error == null)
			{
				Close(DialogResult.OK);
			}
			else
			{
				// Clearing the password raises TextChanged, which re-evaluates the Sign In button.
				_ctrTextBoxPassword.Text = String.Empty;
				MessageBox.Show(this,
					Strings.SignInFailMessage,
					Strings.SignIn,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void OnButtonCancel_Click(Object sender,
			EventArgs e)
		{
			Close(DialogResult.Cancel);
		}
		#endregion
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is checked for null before disposal because it starts as null.
			if(disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignInDialog));
            this._ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrLabel3 = new System.Windows.Forms.Label();
            this._ctrButtonSignUp = new System.Windows.Forms.Button();
            this._ctrButtonSignIn = new System.Windows.Forms.Button();
            this._ctrButtonCancel = new System.Windows.Forms.Button();
            this._ctrTextBoxUserName = new System.Windows.Forms.TextBox();
            this._ctrTextBoxPassword = new System.Windows.Forms.TextBox();
            this._ctrLinkForgot = new System.Windows.Forms.Label();
            this._ctrLoadingLabel = new PrileRex.Controls.Common.LoadingLabel();
            this._ctrRequiredLabelUserName = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrRequiredLabelPassword = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctrLayout
            // 
            this._ctrLayout.ColumnCount = 6;
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ctrLayout.Controls.Add(this._ctrLabel1, 0, 0);
            this._ctrLayout.Controls.Add(this._ctrLabel2, 1, 1);
            this._ctrLayout.Controls.Add(this._ctrLabel3, 1, 2);
            this._ctrLayout.Controls.Add(this._ctrButtonSignUp, 0, 5);
            this._ctrLayout.Controls.Add(this._ctrButtonSignIn, 3, 5);
            this._ctrLayout.Controls.Add(this._ctrButtonCancel, 4, 5);
            this._ctrLayout.Controls.Add(this._ctrTextBoxUserName, 2, 1);
            this._ctrLayout.Controls.Add(this._ctrTextBoxPassword, 2, 2);
            this._ctrLayout.Controls.Add(this._ctrLinkForgot, 2, 3);
            this._ctrLayout.Controls.Add(this._ctrLoadingLabel, 2, 4);
            this._ctrLayout.Controls.Add(this._ctrRequiredLabelUserName, 5, 1);
            this._ctrLayout.Controls.Add(this._ctrRequiredLabelPassword, 5, 2);
            this._ctrLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLayout.Location = new System.Drawing.Point(0, 0);
            this._ctrLayout.Name = "_ctrLayout";
            this._ctrLayout.RowCount = 6;
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._ctrLayout.Size = new System.Drawing.Size(374, 156);
            this._ctrLayout.TabIndex = 0;
            // 
            // _ctrLabel1
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLabel1, 4);
            this._ctrLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel1.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Size = new System.Drawing.Size(272, 22);
            this._ctrLabel1.TabIndex = 0;
            this._ctrLabel1.Text = "Sign in with your VPN Shield account.";
            this._ctrLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel2.Location = new System.Drawing.Point(55, 22);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(63, 26);
            this._ctrLabel2.TabIndex = 1;
            this._ctrLabel2.Text = "User Name:";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrLabel3
            // 
            this._ctrLabel3.AutoSize = true;
            this._ctrLabel3.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel3.Location = new System.Drawing.Point(61, 48);
            this._ctrLabel3.Name = "_ctrLabel3";
            this._ctrLabel3.Size = new System.Drawing.Size(57, 26);
            this._ctrLabel3.TabIndex = 2;
            this._ctrLabel3.Text = "Password:";
            this._ctrLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrButtonSignUp
            // 
            this._ctrLayout.SetColumnSpan(this._ctrButtonSignUp, 2);
            this._ctrButtonSignUp.Location = new System.Drawing.Point(3, 129);
            this._ctrButtonSignUp.Name = "_ctrButtonSignUp";
            this._ctrButtonSignUp.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonSignUp.TabIndex = 3;
            this._ctrButtonSignUp.Text = "Sign Up";
            this._ctrButtonSignUp.UseVisualStyleBackColor = true;
            this._ctrButtonSignUp.Click += new System.EventHandler(this.OnButtonSignUp_Click);
            // 
            // _ctrButtonSignIn
            // 
            this._ctrButtonSignIn.Enabled = false;
            this._ctrButtonSignIn.Location = new System.Drawing.Point(185, 129);
            this._ctrButtonSignIn.Name = "_ctrButtonSignIn";
            this._ctrButtonSignIn.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonSignIn.TabIndex = 4;
            this._ctrButtonSignIn.Text = "Sign In";
            this._ctrButtonSignIn.UseVisualStyleBackColor = true;
            this._ctrButtonSignIn.Click += new System.EventHandler(this.OnButtonSignIn_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrButtonCancel, 2);
            this._ctrButtonCancel.Location = new System.Drawing.Point(281, 129);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonCancel.TabIndex = 5;
            this._ctrButtonCancel.Text = "Cancel";
            this._ctrButtonCancel.UseVisualStyleBackColor = true;
            this._ctrButtonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // _ctrTextBoxUserName
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxUserName, 3);
            this._ctrTextBoxUserName.Location = new System.Drawing.Point(124, 25);
            this._ctrTextBoxUserName.Name = "_ctrTextBoxUserName";
            this._ctrTextBoxUserName.Size = new System.Drawing.Size(227, 20);
            this._ctrTextBoxUserName.TabIndex = 0;
            this._ctrTextBoxUserName.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrTextBoxPassword
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxPassword, 3);
            this._ctrTextBoxPassword.Location = new System.Drawing.Point(124, 51);
            this._ctrTextBoxPassword.Name = "_ctrTextBoxPassword";
            this._ctrTextBoxPassword.Size = new System.Drawing.Size(227, 20);
            this._ctrTextBoxPassword.TabIndex = 1;
            this._ctrTextBoxPassword.UseSystemPasswordChar = true;
            this._ctrTextBoxPassword.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLinkForgot
            // 
            this._ctrLinkForgot.AutoSize = true;
            this._ctrLayout.SetColumnSpan(this._ctrLinkForgot, 3);
            this._ctrLinkForgot.Cursor = System.Windows.Forms.Cursors.Hand;
            this._ctrLinkForgot.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLinkForgot.ForeColor = System.Drawing.Color.Blue;
            this._ctrLinkForgot.Location = new System.Drawing.Point(167, 74);
            this._ctrLinkForgot.Name = "_ctrLinkForgot";
            this._ctrLinkForgot.Size = new System.Drawing.Size(184, 26);
            this._ctrLinkForgot.TabIndex = 2;
            this._ctrLinkForgot.TabStop = true;
            this._ctrLinkForgot.Text = "Forgot your user name or password?";
            this._ctrLinkForgot.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._ctrLinkForgot.Click += new System.EventHandler(this.OnForgotPassword_Click);
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLoadingLabel, 3);
            this._ctrLoadingLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrLoadingLabel.Location = new System.Drawing.Point(121, 100);
            this._ctrLoadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(225, 26);
            this._ctrLoadingLabel.TabIndex = 6;
            this._ctrLoadingLabel.Visible = false;
            // 
            // _ctrRequiredLabelUserName
            // 
            this._ctrRequiredLabelUserName.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrRequiredLabelUserName.Location = new System.Drawing.Point(354, 22);
            this._ctrRequiredLabelUserName.Margin = new System.Windows.Forms.Padding(0);
            this._ctrRequiredLabelUserName.Name = "_ctrRequiredLabelUserName";
            this._ctrRequiredLabelUserName.Size = new System.Drawing.Size(18, 26);
            this._ctrRequiredLabelUserName.TabIndex = 7;
            this._ctrRequiredLabelUserName.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // _ctrRequiredLabelPassword
            // 
            this._ctrRequiredLabelPassword.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrRequiredLabelPassword.Location = new System.Drawing.Point(354, 48);
            this._ctrRequiredLabelPassword.Margin = new System.Windows.Forms.Padding(0);
            this._ctrRequiredLabelPassword.Name = "_ctrRequiredLabelPassword";
            this._ctrRequiredLabelPassword.Size = new System.Drawing.Size(18, 26);
            this._ctrRequiredLabelPassword.TabIndex = 8;
            this._ctrRequiredLabelPassword.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // SignInDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 156);
            this.Controls.Add(this._ctrLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignInDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign In";
            this._ctrLayout.ResumeLayout(false);
            this._ctrLayout.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
