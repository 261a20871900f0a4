/*
 * Shows a dialog that takes an email address and asks the API server to recover the account that
 * uses it. The constructor builds the controls, fills the box from saved settings and applies
 * localized strings. Each edit of the box re-validates it, and Submit is enabled only for a valid
 * address. Submit runs the server call on a task and blocks the UI thread up to a configured
 * timeout while a loading label shows. Success closes the dialog with OK, and failure leaves it
 * open after an error box.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Ui;
using CSharpAnalytics;

namespace PrileRex.Controls.Dialogs.Classic
{
    /// <summary>
    /// Recover password dialog.
    /// </summary>
    public class RecoverPasswordDialog : BaseDialog
    {
        #region Controls

        private TableLayoutPanel _ctrLayout;
        private Label _ctrLabel1, _ctrLabel2;
        private Button _ctrButtonSubmit, _ctrButtonCancel;
        private TextBox _ctrTextBoxEmail;
        private Common.LoadingLabel _ctrLoadingLabel;
        private Common.RequiredLabel _ctrReqLabelEmail;

        #endregion

        #region Actions

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoverPasswordDialog"/> class.
        /// </summary>
        public RecoverPasswordDialog()
        {
            // init
            InitializeComponent();
            // Must follow InitializeComponent, because it sets the box text and TextChanged is
            // already wired, so a valid saved email enables Submit at once.
            this.Initialize();
            this.Localize();
        }

        /// <summary>
        /// Gets a value indicating whether it is a valid email.
        /// </summary>
        private bool IsValidEmail
        {
            get { return ValidatorHelper.IsValidEmail(_ctrTextBoxEmail.Text, true); }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            _ctrTextBoxEmail.Text = Settings.AccEmail;
            _ctrReqLabelEmail.SetHint(Strings.EnterEmail, Strings.HintEmail);

            AutoMeasurement.Client.TrackScreenView("RecoverPasswordScreen");
        }

        /// <summary>
        /// Localizes this instance.
        /// </summary>
        private void Localize()
        {
            _ctrLabel1.Text = Strings.RecoverAccountHelp;
            _ctrLabel2.Text = Strings.EmailLabel;
            _ctrButtonSubmit.Text = Strings.Submit;
            _ctrButtonCancel.Text = Strings.Cancel;
            Text = Strings.AccountRecoverTitle;

            // Only the ar-SA UI culture switches to right-to-left; RightToLeftLayout also mirrors
            // the placement of the controls.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Called when the email text box's text has changed.
        /// </summary>
        private void OnTextBoxEmail_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, so Submit tracks the current text; the designer starts it
            // disabled.
            _ctrButtonSubmit.Enabled = IsValidEmail;
        }

        /// <summary>
        /// Called when a key is pressed while email text box is on focus.
        /// </summary>
        private void OnTextBoxEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits only while Submit is enabled, so an invalid address never reaches the
            // server; Escape closes as Cancel.
            if (e.KeyChar == '\r' && _ctrButtonSubmit.Enabled)
            {
                OnButtonSubmit_Click(_ctrButtonSubmit, EventArgs.Empty);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when the submit button is clicked.
        /// </summary>
        private void OnButtonSubmit_Click(object sender, EventArgs e)
        {
            // The lambda captures this local, so the ref argument lets the API call write its
            // error here; null after a completed wait counts as success.
            Error error = null;
            var completed = false;

            try
            {
                // Start loading and set loading message
                this.ToggleLoading(_ctrLoadingLabel, Strings.AccountRecoverLoadMessage);

                // Make recover password api call
                var task = Task.Factory.StartNew(state => TorvarelApi.RecoverPassword(state as string, ref error), _ctrTextBoxEmail.Text);
                try
                {
                    // Wait returns false when the timeout elapses, which leaves completed false
                    // and shows the failure message. An exception inside the call surfaces here as
                    // an AggregateException.
                    completed = task.Wait(Settings.WaitToServerResponseTimeout);
                }
                finally
                {
                    // A task that is still running after a timeout is left undisposed and keeps
                    // running in the background.
                    if (task.IsCompleted)
                        task.Dispose();
                }
            }
            catch (AggregateException ex)
            {
                // The exception is reported, and completed stays false, so the failure box is
                // shown after loading stops.
                State.HandleException(ex);
            }
            finally
            {
                // Stop loading
                this.ToggleLoading(_ctrLoadingLabel);
            }

            // Check result
            if (completed && error == null)
            {
                // Succeed
                MessageBox.Show(this, Strings.AccountRecoverSuccessMessage, Strings.AccountRecoverTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Close dialog
                Close(DialogResult.OK);
            }
            else
            {
                // Failed
                MessageBox.Show(this, Strings.AccountRecoverFailMessage, Strings.AccountRecoverTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when the cancel button is clicked.
        /// </summary>
        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        /// <summary>
        /// Sets up six columns and four rows, and the first row takes all leftover height for the
        /// help text. The email label, box and required marker share the second row, with the
        /// loading label and the buttons below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecoverPasswordDialog));
            this._ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrButtonSubmit = new System.Windows.Forms.Button();
            this._ctrButtonCancel = new System.Windows.Forms.Button();
            this._ctrTextBoxEmail = new System.Windows.Forms.TextBox();
            this._ctrLoadingLabel = new PrileRex.Controls.Common.LoadingLabel();
            this._ctrReqLabelEmail = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctrLayout
            // 
            this._ctrLayout.ColumnCount = 6;
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ctrLayout.Controls.Add(this._ctrLabel1, 0, 0);
            this._ctrLayout.Controls.Add(this._ctrLabel2, 1, 1);
            this._ctrLayout.Controls.Add(this._ctrButtonSubmit, 3, 3);
            this._ctrLayout.Controls.Add(this._ctrButtonCancel, 4, 3);
            this._ctrLayout.Controls.Add(this._ctrTextBoxEmail, 2, 1);
            this._ctrLayout.Controls.Add(this._ctrLoadingLabel, 2, 2);
            this._ctrLayout.Controls.Add(this._ctrReqLabelEmail, 5, 1);
            this._ctrLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLayout.Location = new System.Drawing.Point(0, 0);
            this._ctrLayout.Name = "_ctrLayout";
            this._ctrLayout.RowCount = 4;
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._ctrLayout.Size = new System.Drawing.Size(374, 129);
            this._ctrLayout.TabIndex = 99;
            // 
            // _ctrLabel1
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLabel1, 5);
            this._ctrLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel1.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Padding = new System.Windows.Forms.Padding(3);
            this._ctrLabel1.Size = new System.Drawing.Size(348, 47);
            this._ctrLabel1.TabIndex = 100;
            this._ctrLabel1.Text = "To recover your account information please provide the email address you specifi" +
    "ed during registration.";
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel2.Location = new System.Drawing.Point(68, 47);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(35, 26);
            this._ctrLabel2.TabIndex = 101;
            this._ctrLabel2.Text = "Email:";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrButtonSubmit
            // 
            this._ctrButtonSubmit.Enabled = false;
            this._ctrButtonSubmit.Location = new System.Drawing.Point(185, 102);
            this._ctrButtonSubmit.Name = "_ctrButtonSubmit";
            this._ctrButtonSubmit.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonSubmit.TabIndex = 1;
            this._ctrButtonSubmit.Text = "Submit";
            this._ctrButtonSubmit.UseVisualStyleBackColor = true;
            this._ctrButtonSubmit.Click += new System.EventHandler(this.OnButtonSubmit_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrButtonCancel, 2);
            this._ctrButtonCancel.Location = new System.Drawing.Point(281, 102);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonCancel.TabIndex = 2;
            this._ctrButtonCancel.Text = "Cancel";
            this._ctrButtonCancel.UseVisualStyleBackColor = true;
            this._ctrButtonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // _ctrTextBoxEmail
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxEmail, 3);
            this._ctrTextBoxEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrTextBoxEmail.Location = new System.Drawing.Point(109, 50);
            this._ctrTextBoxEmail.Name = "_ctrTextBoxEmail";
            this._ctrTextBoxEmail.Size = new System.Drawing.Size(242, 20);
            this._ctrTextBoxEmail.TabIndex = 0;
            this._ctrTextBoxEmail.TextChanged += new System.EventHandler(this.OnTextBoxEmail_TextChanged);
            this._ctrTextBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxEmail_KeyPress);
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLoadingLabel, 3);
            this._ctrLoadingLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrLoadingLabel.Location = new System.Drawing.Point(106, 73);
            this._ctrLoadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(202, 26);
            this._ctrLoadingLabel.TabIndex = 102;
            this._ctrLoadingLabel.Visible = false;
            // 
            // _ctrReqLabelEmail
            // 
            this._ctrReqLabelEmail.Location = new System.Drawing.Point(354, 47);
            this._ctrReqLabelEmail.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelEmail.Name = "_ctrReqLabelEmail";
            this._ctrReqLabelEmail.Size = new System.Drawing.Size(18, 24);
            this._ctrReqLabelEmail.TabIndex = 103;
            this._ctrReqLabelEmail.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // RecoverPasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 129);
            this.Controls.Add(this._ctrLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecoverPasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Account Recovery";
            this._ctrLayout.ResumeLayout(false);
            this._ctrLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
