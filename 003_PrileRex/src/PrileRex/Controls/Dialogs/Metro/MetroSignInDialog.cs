/*
 * Runs a sign-in dialog: the constructor builds the controls, fills in hints, the saved login and
 * localized text, and every edit to either text box re-checks the input to enable or disable Sign
 * In. Enter and Esc in the text boxes act as the Sign In and Cancel buttons. Sign In runs the API
 * login, and then the subscribe call, on a background task with a time limit, shows a spinner
 * while it waits, and closes the dialog with OK only on success. Focusing either text box shows
 * the virtual keyboard, and closing the dialog hides it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using MetroFramework;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Tools;
using PrileRex.Tools.Ui;
using PrileRex.Common.Tools.Extensions.System;

namespace PrileRex.Controls.Dialogs.Metro
{
    /// <summary>
    /// MetroSignInDialog
    /// </summary>
    /// <remarks>
    /// Designer file presents before attributes to prevent destruction by WinForms Designer.
    /// Because Designer not support attributes yet.
    /// </remarks>
    public partial class MetroSignInDialog : MetroBaseDialog
    {
        #region Constructor
        public MetroSignInDialog()
        {
            // Must run first, because the later steps write to controls that it creates.
            InitializeComponent();
            // Putting the saved login into the user name box raises TextChanged, so Sign In starts
            // enabled if the saved value and the empty password already pass validation.
            Initialize();
            // Runs after the designer setup, so the localized strings replace the designer's
            // English text.
            Localize();
            ActiveControl = _ctrTextBoxUserName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>The username.</value>
        private string UserName
        {
            // Null becomes empty, and leading and trailing spaces are removed, so " bob " is
            // validated and sent as "bob". The password is left exactly as typed.
            get { return (_ctrTextBoxUserName.Text ?? String.Empty).Trim(); }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        private string Password
        {
            get { return _ctrTextBoxPassword.Text; }
        }

        private bool IsValidUserNameAndPassword
        {
            get
            {
                return UserName.IsValid() && ValidatorHelper.IsValidPassword(Password);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            _ctrRequiredLabelUserName.SetHint(Strings.EnterUserName, Strings.HintUserName);
            _ctrRequiredLabelPassword.SetHint(Strings.EnterPassword, Strings.HintPassword);

            _ctrTextBoxUserName.Text = Settings.AccLogin;

            AutoMeasurement.Client.TrackScreenView("MetroSignInScreen");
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

            // Only the exact ar-SA culture turns on the mirrored right-to-left layout, so other
            // Arabic cultures keep left-to-right.
            if (System.Globalization.CultureInfo.CurrentUICulture.Equals(System.Globalization.CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region Events

        private void _ctrTextBoxUserName_GotFocus(object sender, EventArgs e)
        {
            VirtualkeyboardManager.ShowKeyboard();
        }

        /// <summary>
        /// Handles the TextChanged event of the OnTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnTextBox_TextChanged(Object sender, EventArgs e)
        {
            _ctrButtonSignIn.Enabled = IsValidUserNameAndPassword;
        }

        /// <summary>
        /// Handles the KeyPress event of the OnTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs" /> instance containing the event data.</param>
        private void OnTextBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            const char KeyCode_Enter = '\r';
            const char KeyCode_Esc = (char)Keys.Escape;

            // Enter does nothing while Sign In is disabled, so the keyboard can't get past the
            // validation that the button enforces.
            if (e.KeyChar == KeyCode_Enter && _ctrButtonSignIn.Enabled)
            {
                _ctrButtonSignIn_Click(_ctrButtonSignIn, EventArgs.Empty);
            }
            else if (e.KeyChar == KeyCode_Esc)
            {
                _ctrButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
            }
        }

        private void _ctrLinkForgot_Click(object sender, EventArgs e)
        {
            using (var recoverPasswordDialog = new MetroRecoverPasswordDialog())
            {
                recoverPasswordDialog.ShowDialog(FindForm());
            }
        }

        void _ctrButtonSignUp_Click(object sender, EventArgs e)
        {
            using (var dlg = new MetroSignUpDialog())
            {
                // A successful sign-up also ends this dialog with OK, so the caller sees the same
                // result as a normal sign-in.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Close(DialogResult.OK);
                }
            }
        }

        /// <summary>
        /// Handles the Sign In button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private async void _ctrButtonSignIn_Click(object sender, EventArgs e)
        {
            Error error = null;
            var completed = false;
            try
            {
                // Queued with BeginInvoke, so the spinner and the disabled buttons appear once the
                // UI thread gets back to its message loop.
                BeginInvoke(new Action(() =>
                {
                    _ctrLoadingLabel.Visible = true;
                    _ctrButtonSignUp.Enabled = false;
                    _ctrButtonSignIn.Enabled = false;
                }));
                // The user name and password are read here on the UI thread and handed over as the
                // task state, so the background thread never touches the controls.
                var loginTask = Task.Factory.StartNew((state) =>
                {
                    var tokens = (string[])state;
                    if (PrileRexApi.Login(tokens[0], tokens[1], out error))
                    {
                        PrileRexApi.Subscribe(out error);
                    }
                }, new[] { UserName, Password });
                // Waits twice the configured timeout, so a setting of 5000 gives 10000 ms. The
                // result is true only if the login task finished first without an exception. On a
                // timeout the task keeps running and may still set error later.
                completed = await Task.WhenAny(loginTask, Task.Delay(Settings.WaitToServerResponseTimeout + Settings.WaitToServerResponseTimeout)) == loginTask && !loginTask.IsFaulted;
                // Only a finished task is disposed, because disposing a task that is still running
                // throws.
                if (loginTask.IsCompleted)
                {
                    loginTask.Dispose();
                }
            }
            finally
            {
                BeginInvoke(new Action(() =>
                {
                    _ctrLoadingLabel.Visible = false;
                    _ctrButtonSignUp.Enabled = true;
                    _ctrButtonSignIn.Enabled = true;
                }));
            }


            // Success needs both the task finishing in time and no error from Login or Subscribe.
            // A timeout counts as a failure even when error is still null.
            if (completed && error == null)
            {
                Close(DialogResult.OK);
            }
            else
            {
                // Clears the password so the user must enter it again before the next try.
                _ctrTextBoxPassword.Text = String.Empty;
                MetroMessageBox.Show(this, Strings.SignInFailMessage, Strings.SignIn, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _ctrButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Hides the keyboard that the focus handler opened, whether the dialog ends by OK,
            // Cancel or sign-up.
            VirtualkeyboardManager.HideKeyboard();
            base.OnClosed(e);
        }
        #endregion
    }
}
