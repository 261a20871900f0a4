namespace PrileRex.Controls.Settings.Classic
{
    partial class SubscriptionSettings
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.Windows.Forms.TableLayoutPanel _ctrLayout;
        private System.Windows.Forms.GroupBox _ctrGroup;
        private PrileRex.Controls.Common.ContactUsLink _ctrContactUsLink;
        private System.Windows.Forms.TableLayoutPanel _ctrLayout1;
        private System.Windows.Forms.Label _ctrLabelSubscriptionDetails;
        private System.Windows.Forms.Button _ctrButtonBuy;
        private System.Windows.Forms.Label _ctrLabelSignInStatus;
        private System.Windows.Forms.Label _ctrLabelSignInUser;
        private System.Windows.Forms.Button _ctrButtonFirst;
        private System.Windows.Forms.Button _ctrButtonSignUp;
        private System.Windows.Forms.Label _ctrLabelSubscriptionHelp2;
        private System.Windows.Forms.Label _ctrLabelSubscriptionHelp1;
        private System.Windows.Forms.Button _ctrButtonInstallOpen;
        private System.Windows.Forms.Button _ctrButtonSignOut;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            _ctrGroup = new System.Windows.Forms.GroupBox();
            _ctrLayout1 = new System.Windows.Forms.TableLayoutPanel();
            _ctrLabelSubscriptionHelp2 = new System.Windows.Forms.Label();
            _ctrLabelSubscriptionDetails = new System.Windows.Forms.Label();
            _ctrButtonBuy = new System.Windows.Forms.Button();
            _ctrLabelSubscriptionHelp1 = new System.Windows.Forms.Label();
            _ctrButtonInstallOpen = new System.Windows.Forms.Button();
            _ctrContactUsLink = new PrileRex.Controls.Common.ContactUsLink();
            _ctrLabelSignInStatus = new System.Windows.Forms.Label();
            _ctrLabelSignInUser = new System.Windows.Forms.Label();
            _ctrButtonFirst = new System.Windows.Forms.Button();
            _ctrButtonSignUp = new System.Windows.Forms.Button();
            _ctrButtonSignOut = new System.Windows.Forms.Button();
            _ctrLayout.SuspendLayout();
            _ctrGroup.SuspendLayout();
            _ctrLayout1.SuspendLayout();
            SuspendLayout();
            // 
            // _ctrLayout
            // 
            _ctrLayout.ColumnCount = 2;
            _ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            _ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _ctrLayout.Controls.Add(_ctrGroup, 1, 0);
            _ctrLayout.Controls.Add(_ctrContactUsLink, 0, 6);
            _ctrLayout.Controls.Add(_ctrLabelSignInStatus, 0, 0);
            _ctrLayout.Controls.Add(_ctrLabelSignInUser, 0, 1);
            _ctrLayout.Controls.Add(_ctrButtonFirst, 0, 2);
            _ctrLayout.Controls.Add(_ctrButtonSignUp, 0, 3);
            _ctrLayout.Controls.Add(_ctrButtonSignOut, 0, 5);
            _ctrLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrLayout.Location = new System.Drawing.Point(0, 0);
            _ctrLayout.Name = "_ctrLayout";
            _ctrLayout.RowCount = 7;
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            _ctrLayout.Size = new System.Drawing.Size(470, 216);
            _ctrLayout.TabIndex = 0;
            // 
            // _ctrGroup
            // 
            _ctrGroup.Controls.Add(_ctrLayout1);
            _ctrGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrGroup.Location = new System.Drawing.Point(133, 3);
            _ctrGroup.Name = "_ctrGroup";
            _ctrLayout.SetRowSpan(_ctrGroup, 6);
            _ctrGroup.Size = new System.Drawing.Size(334, 188);
            _ctrGroup.TabIndex = 0;
            _ctrGroup.TabStop = false;
            _ctrGroup.Text = "Service Subscription";
            // 
            // _ctrLayout1
            // 
            _ctrLayout1.ColumnCount = 1;
            _ctrLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _ctrLayout1.Controls.Add(_ctrLabelSubscriptionHelp2, 0, 5);
            _ctrLayout1.Controls.Add(_ctrLabelSubscriptionDetails, 0, 0);
            _ctrLayout1.Controls.Add(_ctrButtonBuy, 0, 6);
            _ctrLayout1.Controls.Add(_ctrLabelSubscriptionHelp1, 0, 2);
            _ctrLayout1.Controls.Add(_ctrButtonInstallOpen, 0, 4);
            _ctrLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrLayout1.Location = new System.Drawing.Point(3, 16);
            _ctrLayout1.Name = "_ctrLayout1";
            _ctrLayout1.RowCount = 7;
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _ctrLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _ctrLayout1.Size = new System.Drawing.Size(328, 169);
            _ctrLayout1.TabIndex = 0;
            // 
            // _ctrLabelSubscriptionHelp2
            // 
            _ctrLabelSubscriptionHelp2.AutoSize = true;
            _ctrLabelSubscriptionHelp2.Dock = System.Windows.Forms.DockStyle.Bottom;
            _ctrLabelSubscriptionHelp2.ForeColor = System.Drawing.Color.DarkRed;
            _ctrLabelSubscriptionHelp2.Location = new System.Drawing.Point(3, 117);
            _ctrLabelSubscriptionHelp2.Name = "_ctrLabelSubscriptionHelp2";
            _ctrLabelSubscriptionHelp2.Size = new System.Drawing.Size(322, 26);
            _ctrLabelSubscriptionHelp2.TabIndex = 3;
            _ctrLabelSubscriptionHelp2.Text = "Use iOS/OS X or Android version to buy or extend your subscription. Click \"Buy subscription\" button to get more details.";
            // 
            // _ctrLabelSubscriptionDetails
            // 
            _ctrLabelSubscriptionDetails.AutoSize = true;
            _ctrLabelSubscriptionDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrLabelSubscriptionDetails.Location = new System.Drawing.Point(3, 0);
            _ctrLabelSubscriptionDetails.Name = "_ctrLabelSubscriptionDetails";
            _ctrLabelSubscriptionDetails.Size = new System.Drawing.Size(322, 26);
            _ctrLabelSubscriptionDetails.TabIndex = 0;
            _ctrLabelSubscriptionDetails.Text = "N/A";
            _ctrLabelSubscriptionDetails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ctrButtonBuy
            // 
            _ctrButtonBuy.Dock = System.Windows.Forms.DockStyle.Right;
            _ctrButtonBuy.Location = new System.Drawing.Point(200, 145);
            _ctrButtonBuy.Margin = new System.Windows.Forms.Padding(2);
            _ctrButtonBuy.Name = "_ctrButtonBuy";
            _ctrButtonBuy.Size = new System.Drawing.Size(126, 22);
            _ctrButtonBuy.TabIndex = 1;
            _ctrButtonBuy.Text = "Buy subscription";
            _ctrButtonBuy.UseVisualStyleBackColor = true;
            _ctrButtonBuy.Click += OnButtonBuy_Click;
            // 
            // _ctrLabelSubscriptionHelp1
            // 
            _ctrLabelSubscriptionHelp1.AutoSize = true;
            _ctrLabelSubscriptionHelp1.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrLabelSubscriptionHelp1.Location = new System.Drawing.Point(3, 31);
            _ctrLabelSubscriptionHelp1.Name = "_ctrLabelSubscriptionHelp1";
            _ctrLabelSubscriptionHelp1.Size = new System.Drawing.Size(322, 26);
            _ctrLabelSubscriptionHelp1.TabIndex = 4;
            _ctrLabelSubscriptionHelp1.Text = "N/A";
            _ctrLabelSubscriptionHelp1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ctrButtonInstallOpen
            // 
            _ctrButtonInstallOpen.AutoSize = true;
            _ctrButtonInstallOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrButtonInstallOpen.Location = new System.Drawing.Point(40, 64);
            _ctrButtonInstallOpen.Margin = new System.Windows.Forms.Padding(40, 2, 40, 2);
            _ctrButtonInstallOpen.Name = "_ctrButtonInstallOpen";
            _ctrButtonInstallOpen.Size = new System.Drawing.Size(248, 22);
            _ctrButtonInstallOpen.TabIndex = 5;
            _ctrButtonInstallOpen.Text = "N/A";
            _ctrButtonInstallOpen.UseVisualStyleBackColor = true;
            _ctrButtonInstallOpen.Click += OnButtonInstallOpen_Click;
            // 
            // _ctrContactUsLink
            // 
            _ctrContactUsLink.AutoSize = true;
            _ctrContactUsLink.BackColor = System.Drawing.Color.Transparent;
            _ctrLayout.SetColumnSpan(_ctrContactUsLink, 2);
            _ctrContactUsLink.Dock = System.Windows.Forms.DockStyle.Left;
            _ctrContactUsLink.Location = new System.Drawing.Point(3, 197);
            _ctrContactUsLink.Name = "_ctrContactUsLink";
            _ctrContactUsLink.Size = new System.Drawing.Size(279, 16);
            _ctrContactUsLink.TabIndex = 1;
            // 
            // _ctrLabelSignInStatus
            // 
            _ctrLabelSignInStatus.AutoSize = true;
            _ctrLabelSignInStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrLabelSignInStatus.Location = new System.Drawing.Point(3, 0);
            _ctrLabelSignInStatus.Name = "_ctrLabelSignInStatus";
            _ctrLabelSignInStatus.Size = new System.Drawing.Size(124, 26);
            _ctrLabelSignInStatus.TabIndex = 2;
            _ctrLabelSignInStatus.Text = "N/A";
            _ctrLabelSignInStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ctrLabelSignInUser
            // 
            _ctrLabelSignInUser.AutoSize = true;
            _ctrLabelSignInUser.Dock = System.Windows.Forms.DockStyle.Top;
            _ctrLabelSignInUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _ctrLabelSignInUser.Location = new System.Drawing.Point(3, 26);
            _ctrLabelSignInUser.Name = "_ctrLabelSignInUser";
            _ctrLabelSignInUser.Size = new System.Drawing.Size(124, 13);
            _ctrLabelSignInUser.TabIndex = 3;
            _ctrLabelSignInUser.Text = "N/A";
            _ctrLabelSignInUser.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _ctrButtonFirst
            // 
            _ctrButtonFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrButtonFirst.Location = new System.Drawing.Point(2, 54);
            _ctrButtonFirst.Margin = new System.Windows.Forms.Padding(2);
            _ctrButtonFirst.Name = "_ctrButtonFirst";
            _ctrButtonFirst.Size = new System.Drawing.Size(126, 22);
            _ctrButtonFirst.TabIndex = 4;
            _ctrButtonFirst.Text = "N/A";
            _ctrButtonFirst.UseVisualStyleBackColor = true;
            _ctrButtonFirst.Click += OnButtonFirst_Click;
            // 
            // _ctrButtonSignUp
            // 
            _ctrButtonSignUp.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrButtonSignUp.Location = new System.Drawing.Point(2, 80);
            _ctrButtonSignUp.Margin = new System.Windows.Forms.Padding(2);
            _ctrButtonSignUp.Name = "_ctrButtonSignUp";
            _ctrButtonSignUp.Size = new System.Drawing.Size(126, 22);
            _ctrButtonSignUp.TabIndex = 5;
            _ctrButtonSignUp.Text = "Sign Up";
            _ctrButtonSignUp.UseVisualStyleBackColor = true;
            _ctrButtonSignUp.Click += OnButtonSignUp_Click;
            // 
            // _ctrButtonSignOut
            // 
            _ctrButtonSignOut.Dock = System.Windows.Forms.DockStyle.Top;
            _ctrButtonSignOut.Location = new System.Drawing.Point(2, 170);
            _ctrButtonSignOut.Margin = new System.Windows.Forms.Padding(2);
            _ctrButtonSignOut.Name = "_ctrButtonSignOut";
            _ctrButtonSignOut.Size = new System.Drawing.Size(126, 22);
            _ctrButtonSignOut.TabIndex = 6;
            _ctrButtonSignOut.Text = "Sign Out";
            _ctrButtonSignOut.UseVisualStyleBackColor = true;
            _ctrButtonSignOut.Click += OnButtonSignOut_Click;
            // 
            // SubscriptionSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_ctrLayout);
            Name = "SubscriptionSettings";
            Size = new System.Drawing.Size(470, 216);
            _ctrLayout.ResumeLayout(false);
            _ctrLayout.PerformLayout();
            _ctrGroup.ResumeLayout(false);
            _ctrLayout1.ResumeLayout(false);
            _ctrLayout1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
