using System;
using System.Windows.Forms;
using PrileRex.Tools.Ui;
using MetroFramework;
using System.Drawing;
using PrileRex.Common.Models.ApiServer;

namespace PrileRex.Controls.Dialogs.Metro
{
    partial class MetroSignInDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _ctrLabel1;
        private MetroFramework.Controls.MetroButton _ctrButtonSignIn;
        private MetroFramework.Controls.MetroButton _ctrButtonCancel;
        private MetroFramework.Controls.MetroButton _ctrButtonSignUp;
        private System.Windows.Forms.Label _ctrLabel3;
        private MetroFramework.Controls.MetroTextBox _ctrTextBoxPassword;
        private System.Windows.Forms.Label _ctrLinkForgot;
        private PrileRex.Controls.Common.RequiredLabel _ctrRequiredLabelPassword;
        private PrileRex.Controls.Common.RequiredLabel _ctrRequiredLabelUserName;
        private MetroFramework.Controls.MetroProgressSpinner _ctrLoadingLabel;
        private MetroFramework.Controls.MetroTextBox _ctrTextBoxUserName;
        private System.Windows.Forms.Label _ctrLabel2;
        private TableLayoutPanel tableLayoutPanel1;

        #region IDisposable
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._ctrRequiredLabelUserName = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrLinkForgot = new System.Windows.Forms.Label();
            this._ctrRequiredLabelPassword = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLabel3 = new System.Windows.Forms.Label();
            this._ctrTextBoxUserName = new MetroFramework.Controls.MetroTextBox();
            this._ctrTextBoxPassword = new MetroFramework.Controls.MetroTextBox();
            this._ctrLoadingLabel = new MetroFramework.Controls.MetroProgressSpinner();
            this._ctrButtonSignIn = new MetroFramework.Controls.MetroButton();
            this._ctrButtonCancel = new MetroFramework.Controls.MetroButton();
            this._ctrButtonSignUp = new MetroFramework.Controls.MetroButton();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.28159F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.71841F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Controls.Add(this._ctrRequiredLabelUserName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._ctrLinkForgot, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._ctrRequiredLabelPassword, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._ctrLabel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxUserName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._ctrTextBoxPassword, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(28, 63);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(584, 129);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // _ctrRequiredLabelUserName
            // 
            this._ctrRequiredLabelUserName.Location = new System.Drawing.Point(555, 0);
            this._ctrRequiredLabelUserName.Margin = new System.Windows.Forms.Padding(0);
            this._ctrRequiredLabelUserName.Name = "_ctrRequiredLabelUserName";
            this._ctrRequiredLabelUserName.Size = new System.Drawing.Size(18, 24);
            this._ctrRequiredLabelUserName.TabIndex = 26;
            this._ctrRequiredLabelUserName.TabStop = false;
            this._ctrRequiredLabelUserName.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLabel2.BackColor = System.Drawing.Color.White;
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel2.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel2.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(195, 42);
            this._ctrLabel2.TabIndex = 18;
            this._ctrLabel2.Text = "User name:";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrLinkForgot
            // 
            this._ctrLinkForgot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrLinkForgot.AutoSize = true;
            this._ctrLinkForgot.Cursor = System.Windows.Forms.Cursors.Hand;
            this._ctrLinkForgot.Font = new System.Drawing.Font("Segoe UI Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._ctrLinkForgot.ForeColor = System.Drawing.Color.Blue;
            this._ctrLinkForgot.Location = new System.Drawing.Point(298, 84);
            this._ctrLinkForgot.Name = "_ctrLinkForgot";
            this._ctrLinkForgot.Size = new System.Drawing.Size(254, 21);
            this._ctrLinkForgot.TabIndex = 22;
            this._ctrLinkForgot.TabStop = true;
            this._ctrLinkForgot.Text = "Forgot your user name or password?";
            this._ctrLinkForgot.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._ctrLinkForgot.Click += new System.EventHandler(this._ctrLinkForgot_Click);
            // 
            // _ctrRequiredLabelPassword
            // 
            this._ctrRequiredLabelPassword.Location = new System.Drawing.Point(555, 42);
            this._ctrRequiredLabelPassword.Margin = new System.Windows.Forms.Padding(0);
            this._ctrRequiredLabelPassword.Name = "_ctrRequiredLabelPassword";
            this._ctrRequiredLabelPassword.Size = new System.Drawing.Size(18, 24);
            this._ctrRequiredLabelPassword.TabIndex = 25;
            this._ctrRequiredLabelPassword.TabStop = false;
            this._ctrRequiredLabelPassword.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            // 
            // _ctrLabel3
            // 
            this._ctrLabel3.AutoSize = true;
            this._ctrLabel3.BackColor = System.Drawing.Color.White;
            this._ctrLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel3.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel3.Location = new System.Drawing.Point(3, 42);
            this._ctrLabel3.Name = "_ctrLabel3";
            this._ctrLabel3.Size = new System.Drawing.Size(195, 42);
            this._ctrLabel3.TabIndex = 21;
            this._ctrLabel3.Text = "Password:";
            this._ctrLabel3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _ctrTextBoxUserName
            // 
            this._ctrTextBoxUserName.Lines = new string[0];
            this._ctrTextBoxUserName.Location = new System.Drawing.Point(204, 3);
            this._ctrTextBoxUserName.MaxLength = 32767;
            this._ctrTextBoxUserName.Name = "_ctrTextBoxUserName";
            this._ctrTextBoxUserName.PasswordChar = '\0';
            this._ctrTextBoxUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxUserName.SelectedText = "";
            this._ctrTextBoxUserName.Size = new System.Drawing.Size(348, 23);
            this._ctrTextBoxUserName.TabIndex = 16;
            this._ctrTextBoxUserName.UseSelectable = true;
            this._ctrTextBoxUserName.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxUserName.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxUserName.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrTextBoxPassword
            // 
            this._ctrTextBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrTextBoxPassword.Lines = new string[0];
            this._ctrTextBoxPassword.Location = new System.Drawing.Point(204, 45);
            this._ctrTextBoxPassword.MaxLength = 32767;
            this._ctrTextBoxPassword.Name = "_ctrTextBoxPassword";
            this._ctrTextBoxPassword.PasswordChar = '●';
            this._ctrTextBoxPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this._ctrTextBoxPassword.SelectedText = "";
            this._ctrTextBoxPassword.Size = new System.Drawing.Size(348, 23);
            this._ctrTextBoxPassword.TabIndex = 19;
            this._ctrTextBoxPassword.UseSelectable = true;
            this._ctrTextBoxPassword.UseSystemPasswordChar = true;
            this._ctrTextBoxPassword.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxPassword.Click += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword.Enter += new System.EventHandler(this._ctrTextBoxUserName_GotFocus);
            this._ctrTextBoxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLoadingLabel.Location = new System.Drawing.Point(279, 198);
            this._ctrLoadingLabel.Maximum = 100;
            this._ctrLoadingLabel.Minimum = 15;
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(46, 46);
            this._ctrLoadingLabel.TabIndex = 27;
            this._ctrLoadingLabel.TabStop = false;
            this._ctrLoadingLabel.UseSelectable = true;
            this._ctrLoadingLabel.Value = 70;
            this._ctrLoadingLabel.Visible = false;
            // 
            // _ctrButtonSignIn
            // 
            this._ctrButtonSignIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonSignIn.Enabled = false;
            this._ctrButtonSignIn.FontSize = MetroFramework.MetroButtonSize.Tall;
            this._ctrButtonSignIn.FontWeight = MetroFramework.MetroButtonWeight.Light;
            this._ctrButtonSignIn.Location = new System.Drawing.Point(331, 198);
            this._ctrButtonSignIn.Name = "_ctrButtonSignIn";
            this._ctrButtonSignIn.Size = new System.Drawing.Size(125, 46);
            this._ctrButtonSignIn.TabIndex = 11;
            this._ctrButtonSignIn.Text = "Sign In";
            this._ctrButtonSignIn.UseSelectable = true;
            this._ctrButtonSignIn.Click += new System.EventHandler(this._ctrButtonSignIn_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonCancel.FontSize = MetroFramework.MetroButtonSize.Tall;
            this._ctrButtonCancel.FontWeight = MetroFramework.MetroButtonWeight.Light;
            this._ctrButtonCancel.Location = new System.Drawing.Point(462, 198);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(125, 46);
            this._ctrButtonCancel.TabIndex = 12;
            this._ctrButtonCancel.Text = "Cancel";
            this._ctrButtonCancel.UseSelectable = true;
            this._ctrButtonCancel.Click += new System.EventHandler(this._ctrButtonCancel_Click);
            // 
            // _ctrButtonSignUp
            // 
            this._ctrButtonSignUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ctrButtonSignUp.FontSize = MetroFramework.MetroButtonSize.Tall;
            this._ctrButtonSignUp.FontWeight = MetroFramework.MetroButtonWeight.Light;
            this._ctrButtonSignUp.Location = new System.Drawing.Point(23, 198);
            this._ctrButtonSignUp.Name = "_ctrButtonSignUp";
            this._ctrButtonSignUp.Size = new System.Drawing.Size(169, 46);
            this._ctrButtonSignUp.TabIndex = 13;
            this._ctrButtonSignUp.Text = "Sign Up";
            this._ctrButtonSignUp.UseSelectable = true;
            this._ctrButtonSignUp.Click += new System.EventHandler(this._ctrButtonSignUp_Click);
            // 
            // _ctrLabel1
            // 
            this._ctrLabel1.AutoSize = true;
            this._ctrLabel1.BackColor = System.Drawing.Color.White;
            this._ctrLabel1.Font = new System.Drawing.Font("Segoe UI Light", 14F);
            this._ctrLabel1.Location = new System.Drawing.Point(23, 17);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Size = new System.Drawing.Size(307, 25);
            this._ctrLabel1.TabIndex = 9;
            this._ctrLabel1.Text = "Sign in with your PrileRex account.";
            this._ctrLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MetroSignInDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 265);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._ctrLoadingLabel);
            this.Controls.Add(this._ctrButtonSignIn);
            this.Controls.Add(this._ctrButtonCancel);
            this.Controls.Add(this._ctrButtonSignUp);
            this.Controls.Add(this._ctrLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Movable = false;
            this.Name = "MetroSignInDialog";
            this.Resizable = false;
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
