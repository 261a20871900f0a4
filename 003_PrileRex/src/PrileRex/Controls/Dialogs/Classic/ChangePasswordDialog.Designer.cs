namespace PrileRex.Controls.Dialogs.Classic
{
    partial class ChangePasswordDialog
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordDialog));
            this._ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrTextBoxNewPassword2 = new System.Windows.Forms.TextBox();
            this._ctrLabel1 = new System.Windows.Forms.Label();
            this._ctrLabel2 = new System.Windows.Forms.Label();
            this._ctrLabel3 = new System.Windows.Forms.Label();
            this._ctrButtonChange = new System.Windows.Forms.Button();
            this._ctrButtonCancel = new System.Windows.Forms.Button();
            this._ctrTextBoxOldPassword = new System.Windows.Forms.TextBox();
            this._ctrTextBoxNewPassword1 = new System.Windows.Forms.TextBox();
            this._ctrLabel4 = new System.Windows.Forms.Label();
            this._ctrLoadingLabel = new PrileRex.Controls.Common.LoadingLabel();
            this._ctrReqLabelOldPassword = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrReqLabelNewPassword1 = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrReqLabelNewPassword2 = new PrileRex.Controls.Common.RequiredLabel();
            this._ctrLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctrLayout
            // 
            this._ctrLayout.ColumnCount = 6;
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ctrLayout.Controls.Add(this._ctrTextBoxNewPassword2, 2, 3);
            this._ctrLayout.Controls.Add(this._ctrLabel1, 0, 0);
            this._ctrLayout.Controls.Add(this._ctrLabel2, 1, 1);
            this._ctrLayout.Controls.Add(this._ctrLabel3, 1, 2);
            this._ctrLayout.Controls.Add(this._ctrButtonChange, 3, 5);
            this._ctrLayout.Controls.Add(this._ctrButtonCancel, 4, 5);
            this._ctrLayout.Controls.Add(this._ctrTextBoxOldPassword, 2, 1);
            this._ctrLayout.Controls.Add(this._ctrTextBoxNewPassword1, 2, 2);
            this._ctrLayout.Controls.Add(this._ctrLabel4, 1, 3);
            this._ctrLayout.Controls.Add(this._ctrLoadingLabel, 2, 4);
            this._ctrLayout.Controls.Add(this._ctrReqLabelOldPassword, 5, 1);
            this._ctrLayout.Controls.Add(this._ctrReqLabelNewPassword1, 5, 2);
            this._ctrLayout.Controls.Add(this._ctrReqLabelNewPassword2, 5, 3);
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
            this._ctrLayout.Size = new System.Drawing.Size(374, 157);
            this._ctrLayout.TabIndex = 2;
            // 
            // _ctrTextBoxNewPassword2
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxNewPassword2, 3);
            this._ctrTextBoxNewPassword2.Location = new System.Drawing.Point(144, 78);
            this._ctrTextBoxNewPassword2.Name = "_ctrTextBoxNewPassword2";
            this._ctrTextBoxNewPassword2.Size = new System.Drawing.Size(207, 20);
            this._ctrTextBoxNewPassword2.TabIndex = 3;
            this._ctrTextBoxNewPassword2.UseSystemPasswordChar = true;
            this._ctrTextBoxNewPassword2.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxNewPassword2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLabel1
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLabel1, 5);
            this._ctrLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabel1.Location = new System.Drawing.Point(3, 0);
            this._ctrLabel1.Name = "_ctrLabel1";
            this._ctrLabel1.Padding = new System.Windows.Forms.Padding(3);
            this._ctrLabel1.Size = new System.Drawing.Size(348, 23);
            this._ctrLabel1.TabIndex = 100;
            this._ctrLabel1.Text = "Enter your current and new PrileRex passwords.";
            // 
            // _ctrLabel2
            // 
            this._ctrLabel2.AutoSize = true;
            this._ctrLabel2.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel2.Location = new System.Drawing.Point(62, 23);
            this._ctrLabel2.Name = "_ctrLabel2";
            this._ctrLabel2.Size = new System.Drawing.Size(76, 26);
            this._ctrLabel2.TabIndex = 101;
            this._ctrLabel2.Text = "Old Password:";
            this._ctrLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrLabel3
            // 
            this._ctrLabel3.AutoSize = true;
            this._ctrLabel3.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel3.Location = new System.Drawing.Point(57, 49);
            this._ctrLabel3.Name = "_ctrLabel3";
            this._ctrLabel3.Size = new System.Drawing.Size(81, 26);
            this._ctrLabel3.TabIndex = 102;
            this._ctrLabel3.Text = "New Password:";
            this._ctrLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrButtonChange
            // 
            this._ctrButtonChange.Enabled = false;
            this._ctrButtonChange.Location = new System.Drawing.Point(185, 130);
            this._ctrButtonChange.Name = "_ctrButtonChange";
            this._ctrButtonChange.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonChange.TabIndex = 4;
            this._ctrButtonChange.Text = "Change";
            this._ctrButtonChange.UseVisualStyleBackColor = true;
            this._ctrButtonChange.Click += new System.EventHandler(this.OnButtonChange_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrButtonCancel, 2);
            this._ctrButtonCancel.Location = new System.Drawing.Point(281, 130);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(90, 23);
            this._ctrButtonCancel.TabIndex = 5;
            this._ctrButtonCancel.Text = "Cancel";
            this._ctrButtonCancel.UseVisualStyleBackColor = true;
            this._ctrButtonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // _ctrTextBoxOldPassword
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxOldPassword, 3);
            this._ctrTextBoxOldPassword.Location = new System.Drawing.Point(144, 26);
            this._ctrTextBoxOldPassword.Name = "_ctrTextBoxOldPassword";
            this._ctrTextBoxOldPassword.Size = new System.Drawing.Size(207, 20);
            this._ctrTextBoxOldPassword.TabIndex = 1;
            this._ctrTextBoxOldPassword.UseSystemPasswordChar = true;
            this._ctrTextBoxOldPassword.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxOldPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrTextBoxNewPassword1
            // 
            this._ctrLayout.SetColumnSpan(this._ctrTextBoxNewPassword1, 3);
            this._ctrTextBoxNewPassword1.Location = new System.Drawing.Point(144, 52);
            this._ctrTextBoxNewPassword1.Name = "_ctrTextBoxNewPassword1";
            this._ctrTextBoxNewPassword1.Size = new System.Drawing.Size(207, 20);
            this._ctrTextBoxNewPassword1.TabIndex = 2;
            this._ctrTextBoxNewPassword1.UseSystemPasswordChar = true;
            this._ctrTextBoxNewPassword1.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            this._ctrTextBoxNewPassword1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBox_KeyPress);
            // 
            // _ctrLabel4
            // 
            this._ctrLabel4.AutoSize = true;
            this._ctrLabel4.Dock = System.Windows.Forms.DockStyle.Right;
            this._ctrLabel4.Location = new System.Drawing.Point(41, 75);
            this._ctrLabel4.Name = "_ctrLabel4";
            this._ctrLabel4.Size = new System.Drawing.Size(97, 26);
            this._ctrLabel4.TabIndex = 103;
            this._ctrLabel4.Text = "Confirm Password:";
            this._ctrLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLayout.SetColumnSpan(this._ctrLoadingLabel, 3);
            this._ctrLoadingLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrLoadingLabel.Location = new System.Drawing.Point(141, 101);
            this._ctrLoadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(204, 26);
            this._ctrLoadingLabel.TabIndex = 104;
            this._ctrLoadingLabel.Visible = false;
            // 
            // _ctrReqLabelOldPassword
            // 
            this._ctrReqLabelOldPassword.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrReqLabelOldPassword.Location = new System.Drawing.Point(354, 23);
            this._ctrReqLabelOldPassword.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelOldPassword.Name = "_ctrReqLabelOldPassword";
            this._ctrReqLabelOldPassword.Size = new System.Drawing.Size(18, 26);
            this._ctrReqLabelOldPassword.TabIndex = 105;
            this._ctrReqLabelOldPassword.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // _ctrReqLabelNewPassword1
            // 
            this._ctrReqLabelNewPassword1.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrReqLabelNewPassword1.Location = new System.Drawing.Point(354, 49);
            this._ctrReqLabelNewPassword1.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelNewPassword1.Name = "_ctrReqLabelNewPassword1";
            this._ctrReqLabelNewPassword1.Size = new System.Drawing.Size(18, 26);
            this._ctrReqLabelNewPassword1.TabIndex = 106;
            this._ctrReqLabelNewPassword1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // _ctrReqLabelNewPassword2
            // 
            this._ctrReqLabelNewPassword2.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrReqLabelNewPassword2.Location = new System.Drawing.Point(354, 75);
            this._ctrReqLabelNewPassword2.Margin = new System.Windows.Forms.Padding(0);
            this._ctrReqLabelNewPassword2.Name = "_ctrReqLabelNewPassword2";
            this._ctrReqLabelNewPassword2.Size = new System.Drawing.Size(18, 26);
            this._ctrReqLabelNewPassword2.TabIndex = 107;
            this._ctrReqLabelNewPassword2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // ChangePasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 157);
            this.Controls.Add(this._ctrLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            this._ctrLayout.ResumeLayout(false);
            this._ctrLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _ctrLayout;
        private System.Windows.Forms.TextBox _ctrTextBoxNewPassword2;
        private System.Windows.Forms.Label _ctrLabel2;
        private System.Windows.Forms.Label _ctrLabel3;
        private System.Windows.Forms.Button _ctrButtonChange;
        private System.Windows.Forms.Button _ctrButtonCancel;
        private System.Windows.Forms.TextBox _ctrTextBoxOldPassword;
        private System.Windows.Forms.TextBox _ctrTextBoxNewPassword1;
        private System.Windows.Forms.Label _ctrLabel4;
        private System.Windows.Forms.Label _ctrLabel1;
        private Controls.Common.LoadingLabel _ctrLoadingLabel;
        private Controls.Common.RequiredLabel _ctrReqLabelOldPassword;
        private Controls.Common.RequiredLabel _ctrReqLabelNewPassword1;
        private Controls.Common.RequiredLabel _ctrReqLabelNewPassword2;

    }
}
