/*
 * Collects an email address and asks the server to start account recovery for it. The email field
 * is prefilled from settings, and each text change re-validates it to enable or disable Submit.
 * Enter and Escape in the field act like the two buttons. Submitting runs the API call on a
 * background task raced against a configured timeout, then reports success and closes with OK, or
 * reports failure and stays open. Focusing or clicking the field shows the on-screen keyboard, and
 * closing the dialog hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using MetroFramework;
using MetroFramework.Controls;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Controls.Common;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Dialogs.Metro
{
    public class MetroRecoverPasswordDialog : MetroBaseDialog
    {
        #region Properties

        /// <summary>
        /// The result gates Submit both through TextChanged and through the Enter key.
        /// </summary>
        private bool IsValidEmail
        {
              get { return ValidatorHelper.IsValidEmail(_ctrTextBoxEmail.Text, true); }
         }

        #endregion

        #region Constructor

        public MetroRecoverPasswordDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the TextChanged handler is already attached;
            // prefilling the email then enables Submit when the stored address is valid.
            Initialize();
            Localize();
            ActiveControl = _ctrTextBoxEmail;
        }

        #endregion

        #region Initialize methods

        private void Initialize()
        {
            _ctrTextBoxEmail.Text = Settings.AccEmail;

            _ctrReqLabelEmail.SetHint(Strings.EnterEmail, Strings.HintEmail);

            AutoMeasurement.Client.TrackScreenView("MetroRecoverPasswordScreen");
        }

        #endregion

        #region Localize methods

        private void Localize()
        {
            _ctrLabel1.Text = Strings.RecoverAccountHelp;
            _ctrLabel2.Text = Strings.EmailLabel;
            _ctrButtonSubmit.Text = Strings.Submit;
            _ctrButtonCancel.Text = Strings.Cancel;

            // Only the ar-SA culture switches the dialog to right-to-left layout; every other
            // culture keeps the default.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region Events

        private void _ctrTextBoxUserName_GotFocus(object sender, EventArgs e)
        {
            VirtualkeyboardManager.ShowKeyboard();
        }
        
        private void OnTextBoxEmail_TextChanged(object sender, EventArgs e)
        {
            _ctrButtonSubmit.Enabled = IsValidEmail;
        }

        private void OnTextBoxEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits only while Submit is enabled, so an address that fails validation
            // cannot be sent from the keyboard.
            if (e.KeyChar == '\r' && _ctrButtonSubmit.Enabled)
            {
                OnButtonSubmit_Click(_ctrButtonSubmit, EventArgs.Empty);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                OnButtonCancel_Click(_ctrButtonCancel, EventArgs.Empty);
            }
        }

        private async void OnButtonSubmit_Click(object sender, EventArgs e)
        {
            Error error = null;
            var completed = false;

            try
            {
                BeginInvoke(new Action(() =>
                {
                    _ctrLoadingLabel.Visible = true;
                    _ctrButtonSubmit.Enabled = false;
                }));

                // The email text is read on the UI thread and passed as task state; error is
                // filled by reference inside the background task and read after the await.
                var task = Task.Factory.StartNew((state) => PrileRexApi.RecoverPassword((string)state, ref error), _ctrTextBoxEmail.Text);
                // True only when the API task finishes first and without an exception; e.g. if the
                // timeout delay ends first, WhenAny returns the delay task and the comparison is
                // false.
                completed = await Task.WhenAny(task, Task.Delay(Settings.WaitToServerResponseTimeout)) == task && !task.IsFaulted;
                // A task still running after a timeout is left undisposed, since disposing an
                // unfinished task throws.
                if (task.IsCompleted)
                {
                    task.Dispose();
                }
            }
            finally
            {
                // Runs on every path, so the spinner is hidden and Submit re-enabled after a
                // timeout or an exception too.
                BeginInvoke(new Action(() =>
                {
                    _ctrLoadingLabel.Visible = false;
                    _ctrButtonSubmit.Enabled = true;
                }));
            }

            // A timeout, a faulted task and an error set by the API all lead to the same failure
            // message.
            if (completed && error == null)
            {
                MetroMessageBox.Show(this, Strings.AccountRecoverSuccessMessage, Strings.AccountRecoverTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close(DialogResult.OK);
            }
            else
            {
                MetroMessageBox.Show(this, Strings.AccountRecoverFailMessage, Strings.AccountRecoverTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }  
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Hides the keyboard shown by the email field's Enter and Click handlers.
            VirtualkeyboardManager.HideKeyboard();
            base.OnClosed(e);
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private IContainer components;
        private MetroLabel _ctrLabel2;
        private MetroTextBox _ctrTextBoxEmail;
        private MetroButton _ctrButtonCancel;
        private MetroButton _ctrButtonSubmit;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _ctrLabel1;
        private RequiredLabel _ctrReqLabelEmail;
        private MetroProgressSpinner _ctrLoadingLabel;

        /// <summary>
        /// Submit starts disabled here and is enabled later only through the email TextChanged
        /// handler or the submit flow's finally block.
        /// </summary>
        private void InitializeComponent()
        {
            _ctrLabel2 = new MetroLabel();
            _ctrTextBoxEmail = new MetroTextBox();
            _ctrButtonCancel = new MetroButton();
            _ctrButtonSubmit = new MetroButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            _ctrReqLabelEmail = new RequiredLabel();
            _ctrLabel1 = new Label();
            _ctrLoadingLabel = new MetroProgressSpinner();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _ctrLabel2
            // 
            _ctrLabel2.AutoSize = true;
            _ctrLabel2.Dock = DockStyle.Fill;
            _ctrLabel2.FontSize = MetroLabelSize.Tall;
            _ctrLabel2.Location = new Point(3, 0);
            _ctrLabel2.Name = "_ctrLabel2";
            _ctrLabel2.Size = new Size(123, 35);
            _ctrLabel2.TabIndex = 2;
            _ctrLabel2.Text = "Email:";
            _ctrLabel2.TextAlign = ContentAlignment.TopRight;
            // 
            // _ctrTextBoxEmail
            // 
            _ctrTextBoxEmail.Lines = new string[0];
            _ctrTextBoxEmail.Location = new Point(132, 3);
            _ctrTextBoxEmail.MaxLength = 32767;
            _ctrTextBoxEmail.Name = "_ctrTextBoxEmail";
            _ctrTextBoxEmail.PasswordChar = '\0';
            _ctrTextBoxEmail.ScrollBars = ScrollBars.None;
            _ctrTextBoxEmail.SelectedText = "";
            _ctrTextBoxEmail.Size = new Size(414, 23);
            _ctrTextBoxEmail.TabIndex = 3;
            _ctrTextBoxEmail.UseSelectable = true;
            _ctrTextBoxEmail.TextChanged += OnTextBoxEmail_TextChanged;
            _ctrTextBoxEmail.Click += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxEmail.Enter += _ctrTextBoxUserName_GotFocus;
            _ctrTextBoxEmail.KeyPress += OnTextBoxEmail_KeyPress;
            // 
            // _ctrButtonCancel
            // 
            _ctrButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ctrButtonCancel.FontSize = MetroButtonSize.Tall;
            _ctrButtonCancel.FontWeight = MetroButtonWeight.Light;
            _ctrButtonCancel.Location = new Point(447, 196);
            _ctrButtonCancel.Name = "_ctrButtonCancel";
            _ctrButtonCancel.Size = new Size(125, 46);
            _ctrButtonCancel.TabIndex = 8;
            _ctrButtonCancel.Text = "Cancel";
            _ctrButtonCancel.UseSelectable = true;
            _ctrButtonCancel.Click += OnButtonCancel_Click;
            // 
            // _ctrButtonSubmit
            // 
            _ctrButtonSubmit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ctrButtonSubmit.Enabled = false;
            _ctrButtonSubmit.FontSize = MetroButtonSize.Tall;
            _ctrButtonSubmit.FontWeight = MetroButtonWeight.Light;
            _ctrButtonSubmit.Location = new Point(316, 196);
            _ctrButtonSubmit.Name = "_ctrButtonSubmit";
            _ctrButtonSubmit.Size = new Size(125, 46);
            _ctrButtonSubmit.TabIndex = 7;
            _ctrButtonSubmit.Text = "Submit";
            _ctrButtonSubmit.UseSelectable = true;
            _ctrButtonSubmit.Click += OnButtonSubmit_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.62069F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 76.37931F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Controls.Add(_ctrReqLabelEmail, 2, 0);
            tableLayoutPanel1.Controls.Add(_ctrLabel2, 0, 0);
            tableLayoutPanel1.Controls.Add(_ctrTextBoxEmail, 1, 0);
            tableLayoutPanel1.Location = new Point(23, 116);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(580, 35);
            tableLayoutPanel1.TabIndex = 9;
            // 
            // _ctrReqLabelEmail
            // 
            _ctrReqLabelEmail.Dock = DockStyle.Fill;
            _ctrReqLabelEmail.Location = new Point(549, 0);
            _ctrReqLabelEmail.Margin = new Padding(0);
            _ctrReqLabelEmail.Name = "_ctrReqLabelEmail";
            _ctrReqLabelEmail.Size = new Size(31, 35);
            _ctrReqLabelEmail.TabIndex = 29;
            _ctrReqLabelEmail.TabStop = false;
            _ctrReqLabelEmail.ToolTipIcon = ToolTipIcon.None;
            // 
            // _ctrLabel1
            // 
            _ctrLabel1.BackColor = Color.White;
            _ctrLabel1.Font = new Font("Segoe UI Light", 14F);
            _ctrLabel1.Location = new Point(23, 16);
            _ctrLabel1.Name = "_ctrLabel1";
            _ctrLabel1.Size = new Size(562, 55);
            _ctrLabel1.TabIndex = 28;
            _ctrLabel1.Text = "To recover your account information please provide the email address you specified during registration.";
            // 
            // _ctrLoadingLabel
            // 
            _ctrLoadingLabel.Location = new Point(264, 196);
            _ctrLoadingLabel.Maximum = 100;
            _ctrLoadingLabel.Minimum = 15;
            _ctrLoadingLabel.Name = "_ctrLoadingLabel";
            _ctrLoadingLabel.Size = new Size(46, 46);
            _ctrLoadingLabel.TabIndex = 29;
            _ctrLoadingLabel.TabStop = false;
            _ctrLoadingLabel.UseSelectable = true;
            _ctrLoadingLabel.Value = 70;
            _ctrLoadingLabel.Visible = false;
            // 
            // MetroRecoverPasswordDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(626, 265);
            Controls.Add(_ctrLoadingLabel);
            Controls.Add(_ctrLabel1);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(_ctrButtonSubmit);
            Controls.Add(_ctrButtonCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            Movable = false;
            Name = "MetroRecoverPasswordDialog";
            Resizable = false;
            ShowIcon = false;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
  	}
}
