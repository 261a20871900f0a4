using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Settings.Classic
{
    partial class GeneralSettings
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ctrLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrCheckBoxStartAuto = new System.Windows.Forms.CheckBox();
            this._ctrCheckBoxReconnectAuto = new System.Windows.Forms.CheckBox();
            this._ctrCheckBoxConnectAuto = new System.Windows.Forms.CheckBox();
            this._ctrPictureLogo = new System.Windows.Forms.PictureBox();
            this._ctrLabelProductName = new System.Windows.Forms.Label();
            this._ctrLabelProductVersion = new System.Windows.Forms.Label();
            this.contactUsLink1 = new PrileRex.Controls.Common.ContactUsLink();
            this._ctrCompanyLink = new PrileRex.Controls.Common.CompanyLink();
            this.copyRightLabel1 = new PrileRex.Controls.Common.CopyRightLabel();
            this._ctrLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ctrPictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // _ctrLayout
            // 
            this._ctrLayout.ColumnCount = 2;
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.21008F));
            this._ctrLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.78992F));
            this._ctrLayout.Controls.Add(this._ctrCheckBoxStartAuto, 1, 1);
            this._ctrLayout.Controls.Add(this._ctrCheckBoxReconnectAuto, 1, 2);
            this._ctrLayout.Controls.Add(this._ctrCheckBoxConnectAuto, 1, 3);
            this._ctrLayout.Controls.Add(this._ctrPictureLogo, 0, 1);
            this._ctrLayout.Controls.Add(this._ctrLabelProductName, 0, 5);
            this._ctrLayout.Controls.Add(this._ctrLabelProductVersion, 0, 6);
            this._ctrLayout.Controls.Add(this.contactUsLink1, 0, 9);
            this._ctrLayout.Controls.Add(this._ctrCompanyLink, 0, 7);
            this._ctrLayout.Controls.Add(this.copyRightLabel1, 0, 8);
            this._ctrLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLayout.Location = new System.Drawing.Point(0, 0);
            this._ctrLayout.Name = "_ctrLayout";
            this._ctrLayout.RowCount = 10;
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this._ctrLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ctrLayout.Size = new System.Drawing.Size(470, 216);
            this._ctrLayout.TabIndex = 0;
            // 
            // _ctrCheckBoxStartAuto
            // 
            this._ctrCheckBoxStartAuto.AutoSize = true;
            this._ctrCheckBoxStartAuto.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrCheckBoxStartAuto.Location = new System.Drawing.Point(121, 14);
            this._ctrCheckBoxStartAuto.Name = "_ctrCheckBoxStartAuto";
            this._ctrCheckBoxStartAuto.Size = new System.Drawing.Size(206, 20);
            this._ctrCheckBoxStartAuto.TabIndex = 0;
            this._ctrCheckBoxStartAuto.Text = "Start VPN Shield automatically at login";
            this._ctrCheckBoxStartAuto.UseVisualStyleBackColor = true;
            this._ctrCheckBoxStartAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxStartAuto_CheckedChanged);
            // 
            // _ctrCheckBoxReconnectAuto
            // 
            this._ctrCheckBoxReconnectAuto.AutoSize = true;
            this._ctrCheckBoxReconnectAuto.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrCheckBoxReconnectAuto.Location = new System.Drawing.Point(121, 40);
            this._ctrCheckBoxReconnectAuto.Name = "_ctrCheckBoxReconnectAuto";
            this._ctrCheckBoxReconnectAuto.Size = new System.Drawing.Size(259, 19);
            this._ctrCheckBoxReconnectAuto.TabIndex = 1;
            this._ctrCheckBoxReconnectAuto.Text = "Reconnect automatically if connection is dropped";
            this._ctrCheckBoxReconnectAuto.UseVisualStyleBackColor = true;
            this._ctrCheckBoxReconnectAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxReconnectAuto_CheckedChanged);
            // 
            // _ctrCheckBoxConnectAuto
            // 
            this._ctrCheckBoxConnectAuto.AutoSize = true;
            this._ctrCheckBoxConnectAuto.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrCheckBoxConnectAuto.Location = new System.Drawing.Point(121, 65);
            this._ctrCheckBoxConnectAuto.Name = "_ctrCheckBoxConnectAuto";
            this._ctrCheckBoxConnectAuto.Size = new System.Drawing.Size(258, 21);
            this._ctrCheckBoxConnectAuto.TabIndex = 2;
            this._ctrCheckBoxConnectAuto.Text = "Connect automatically on insecure WiFi networks";
            this._ctrCheckBoxConnectAuto.UseVisualStyleBackColor = true;
            this._ctrCheckBoxConnectAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxConnectAuto_CheckedChanged);
            // 
            // _ctrPictureLogo
            // 
            this._ctrPictureLogo.BackgroundImage = global::PrileRex.Properties.Resources.ImgAppIcon128;
            this._ctrPictureLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._ctrPictureLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrPictureLogo.Location = new System.Drawing.Point(3, 14);
            this._ctrPictureLogo.Name = "_ctrPictureLogo";
            this._ctrLayout.SetRowSpan(this._ctrPictureLogo, 4);
            this._ctrPictureLogo.Size = new System.Drawing.Size(112, 84);
            this._ctrPictureLogo.TabIndex = 3;
            this._ctrPictureLogo.TabStop = false;
            // 
            // _ctrLabelProductName
            // 
            this._ctrLabelProductName.AutoSize = true;
            this._ctrLabelProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ctrLabelProductName.Location = new System.Drawing.Point(3, 101);
            this._ctrLabelProductName.Name = "_ctrLabelProductName";
            this._ctrLabelProductName.Size = new System.Drawing.Size(112, 23);
            this._ctrLabelProductName.TabIndex = 4;
            this._ctrLabelProductName.Text = "NA";
            this._ctrLabelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ctrLabelProductVersion
            // 
            this._ctrLabelProductVersion.AutoSize = true;
            this._ctrLabelProductVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrLabelProductVersion.Location = new System.Drawing.Point(3, 124);
            this._ctrLabelProductVersion.Name = "_ctrLabelProductVersion";
            this._ctrLabelProductVersion.Size = new System.Drawing.Size(112, 19);
            this._ctrLabelProductVersion.TabIndex = 5;
            this._ctrLabelProductVersion.Text = "N/A";
            this._ctrLabelProductVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contactUsLink1
            // 
            this.contactUsLink1.AutoScroll = true;
            this.contactUsLink1.AutoSize = true;
            this.contactUsLink1.BackColor = System.Drawing.Color.Transparent;
            this._ctrLayout.SetColumnSpan(this.contactUsLink1, 2);
            this.contactUsLink1.Dock = System.Windows.Forms.DockStyle.Left;
            this.contactUsLink1.Location = new System.Drawing.Point(3, 197);
            this.contactUsLink1.Name = "contactUsLink1";
            this.contactUsLink1.Size = new System.Drawing.Size(279, 16);
            this.contactUsLink1.TabIndex = 6;
            // 
            // _ctrCompanyLink
            // 
            this._ctrCompanyLink.AutoSize = true;
            this._ctrCompanyLink.BackColor = System.Drawing.Color.Transparent;
            this._ctrLayout.SetColumnSpan(this._ctrCompanyLink, 2);
            this._ctrCompanyLink.Dock = System.Windows.Forms.DockStyle.Left;
            this._ctrCompanyLink.Location = new System.Drawing.Point(3, 146);
            this._ctrCompanyLink.Name = "_ctrCompanyLink";
            this._ctrCompanyLink.Size = new System.Drawing.Size(120, 22);
            this._ctrCompanyLink.TabIndex = 7;
            // 
            // copyRightLabel1
            // 
            this.copyRightLabel1.AutoSize = true;
            this._ctrLayout.SetColumnSpan(this.copyRightLabel1, 2);
            this.copyRightLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.copyRightLabel1.Location = new System.Drawing.Point(3, 174);
            this.copyRightLabel1.Name = "copyRightLabel1";
            this.copyRightLabel1.Size = new System.Drawing.Size(347, 17);
            this.copyRightLabel1.TabIndex = 8;
            // 
            // GeneralSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ctrLayout);
            this.Name = "GeneralSettings";
            this.Size = new System.Drawing.Size(470, 216);
            this._ctrLayout.ResumeLayout(false);
            this._ctrLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ctrPictureLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _ctrLayout;
        private System.Windows.Forms.CheckBox _ctrCheckBoxStartAuto;
        private System.Windows.Forms.CheckBox _ctrCheckBoxReconnectAuto;
        private System.Windows.Forms.CheckBox _ctrCheckBoxConnectAuto;
        private System.Windows.Forms.PictureBox _ctrPictureLogo;
        private System.Windows.Forms.Label _ctrLabelProductName;
        private System.Windows.Forms.Label _ctrLabelProductVersion;
        private Common.ContactUsLink contactUsLink1;
        private Common.CompanyLink _ctrCompanyLink;
        private Common.CopyRightLabel copyRightLabel1;
    }
}
