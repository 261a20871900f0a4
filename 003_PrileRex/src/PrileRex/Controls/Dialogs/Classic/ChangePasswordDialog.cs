/*
 * Password change dialog that reads the old password and the new one entered twice. It enables
 * Change only while the input is valid, then sends the change to the server on a background task
 * and waits up to a configured timeout. Success shows a message and closes with OK. A failure or
 * timeout shows an error and leaves the dialog open. Enter and Escape in any text box act as
 * Change and Cancel.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using PrileRex.Controls.Common;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Dialogs.Classic
{
    public partial class ChangePasswordDialog : BaseDialog
    {
        public ChangePasswordDialog()
        {
            // The designer controls must exist before Initialize and Localize touch them.
            InitializeComponent();

            Initialize();
            Localize();
        }

        private string OldPassword
        {
            get { return _ctrTextBoxOldPassword.Text; }
        }

        private string NewPassword1
        {
            get { return _ctrTextBoxNewPassword1.Text; }
        }

        private string NewPassword2
        {
            get { return _ctrTextBoxNewPassword2.Text; }
        }

        private bool IsValidPasswords
        {
            // The new password must pass the validator, differ from the old one and match the
            // confirmation. The confirmation needs no separate check because it must equal the
            // validated new password. For example, old "abc123" with new "abc123" keeps Change
            // disabled.
            get { return ValidatorHelper.IsValidPassword(OldPassword) && ValidatorHelper.IsValidPassword(NewPassword1) && OldPassword != NewPassword1 && NewPassword1 == NewPassword2; }
        }

        private void Initialize()
        {
            _ctrReqLabelOldPassword.SetHint(Strings.EnterPassword, Strings.HintPassword);
            _ctrReqLabelNewPassword1.SetHint(Strings.EnterNewPassword, Strings.HintPassword);
            _ctrReqLabelNewPassword2.SetHint(Strings.ConfirmNewPassword, Strings.HintPassword);

            AutoMeasurement.Client.TrackScreenView("ChangePasswordScreen");
        }

        private void Localize()
        {
            _ctrLabel1.Text = Strings.EnterCurrentNewPasswords;
            _ctrLabel2.Text = Strings.OldPasswordLabel;
            _ctrLabel3.Text = Strings.NewPasswordLabel;
            _ctrLabel4.Text = Strings.ConfirmPasswordLabel;

            _ctrButtonChange.Text = Strings.Change;
            _ctrButtonCancel.Text = Strings.Cancel;

            Text = Strings.ChangePassword;

            // Only the ar-SA UI culture flips the form to right-to-left, including its layout.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        private void OnTextBox_TextChanged(object sender, EventArgs e)
        {
            _ctrButtonChange.Enabled = IsValidPasswords;
        }

        private void OnTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter acts only while Change is enabled, so invalid input never reaches the server.
            if (e.KeyChar == (char)Keys.Enter && _ctrButtonChange.Enabled)
            {
                OnButtonChange_Click(_ctrButtonChange, EventArgs.Empty);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
            }
        }

        private void OnButtonChange_Click(object sender, EventArgs e)
        {
            PrileRex.Common.Models.ApiServer.Error error = null;
            var completed = false;

            try
            {
                this.ToggleLoading(_ctrLoadingLabel, Strings.ChangePasswordLoadMessage);
                // Both passwords are read here on the UI thread and passed in as state. The lambda
                // captures error, so the API call can report a failure back through it.
                var loader = Task.Factory.StartNew(state =>
                {
                    var data = (string[])state;
                    TorvarelApi.ChangePassword(data[0], data[1], ref error);
                }, new string[] { OldPassword, NewPassword1 });

                try
                {
                    // Returns false if the timeout passes first. A faulted task throws
                    // AggregateException instead, which leaves completed false.
                    completed = loader.Wait(Settings.WaitToServerResponseTimeout);
                }
                finally
                {
                    // The task is disposed only when it has finished, because disposing a task
                    // that is still running throws.
                    if (loader.IsCompleted)
                        loader.Dispose();
                }
            }
            catch (AggregateException ex)
            {
                State.HandleException(ex);
            }
            finally
            {
                // Runs on every path and clears the loading state set before the call.
                this.ToggleLoading(_ctrLoadingLabel);
            }

            if (completed && error == null)
            {
                MessageBox.Show(this, Strings.ChangePasswordSuccessMessage, Strings.ChangePassword, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close(DialogResult.OK);
            }
            else
                MessageBox.Show(this, completed ? Strings.ChangePasswordFailMessage : Strings.error_server_responce_error, Strings.ChangePassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }
    }
}
