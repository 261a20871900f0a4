namespace PrileRex.Controls.Settings.Metro
{
	using System.Drawing;
	using System.Windows.Forms;

	using MetroFramework;
	using MetroFramework.Controls;

	public partial class MetroPreferences
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private MetroLabel _ctrGeneralOptionsLabel;
		private TableLayoutPanel tableLayoutPanel1;
		private MetroCheckBox _ctrCheckBoxConnectAuto;
		private MetroCheckBox _ctrCheckBoxReconnectAuto;
		private MetroCheckBox _ctrCheckBoxStartAuto;
		private TableLayoutPanel tableLayoutPanel2;
		private MetroComboBox _ctrComboBoxVpnTypes;
		private MetroLabel _ctrAdvancedOptionsLabel;
		private MetroCheckBox _ctrCheckBoxShowCustom;
		private MetroCheckBox metroCheckBox6;
		private MetroLabel _ctrLabel2;
		private MetroComboBox _ctrComboBoxCustomVpns;
		private MetroLabel _ctrLabel1;
		private MetroCheckBox _ctrCheckBoxUseCustomVpn;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this._ctrGeneralOptionsLabel = new MetroLabel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this._ctrCheckBoxConnectAuto = new MetroCheckBox();
			this._ctrCheckBoxReconnectAuto = new MetroCheckBox();
			this._ctrCheckBoxStartAuto = new MetroCheckBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this._ctrAdvancedOptionsLabel = new MetroLabel();
			this._ctrCheckBoxShowCustom = new MetroCheckBox();
			this.metroCheckBox6 = new MetroCheckBox();
			this._ctrComboBoxVpnTypes = new MetroComboBox();
			this._ctrLabel2 = new MetroLabel();
			this._ctrComboBoxCustomVpns = new MetroComboBox();
			this._ctrLabel1 = new MetroLabel();
			this._ctrCheckBoxUseCustomVpn = new MetroCheckBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ctrGeneralOptionsLabel
			// 
			this._ctrGeneralOptionsLabel.AutoSize = true;
			this._ctrGeneralOptionsLabel.Dock = DockStyle.Fill;
			this._ctrGeneralOptionsLabel.FontSize = MetroLabelSize.Tall;
			this._ctrGeneralOptionsLabel.FontWeight = MetroLabelWeight.Bold;
			this._ctrGeneralOptionsLabel.Location = new Point(3, 0);
			this._ctrGeneralOptionsLabel.Name = "_ctrGeneralOptionsLabel";
			this._ctrGeneralOptionsLabel.Size = new Size(492, 32);
			this._ctrGeneralOptionsLabel.TabIndex = 0;
			this._ctrGeneralOptionsLabel.Text = "General";
			this._ctrGeneralOptionsLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this._ctrCheckBoxConnectAuto, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._ctrGeneralOptionsLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._ctrCheckBoxReconnectAuto, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._ctrCheckBoxStartAuto, 0, 1);
			this.tableLayoutPanel1.Location = new Point(35, 63);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tableLayoutPanel1.Size = new Size(498, 129);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// _ctrCheckBoxConnectAuto
			// 
			this._ctrCheckBoxConnectAuto.AutoSize = true;
			this._ctrCheckBoxConnectAuto.Dock = DockStyle.Fill;
			this._ctrCheckBoxConnectAuto.FontSize = MetroCheckBoxSize.Tall;
			this._ctrCheckBoxConnectAuto.FontWeight = MetroCheckBoxWeight.Light;
			this._ctrCheckBoxConnectAuto.Location = new Point(3, 99);
			this._ctrCheckBoxConnectAuto.Name = "_ctrCheckBoxConnectAuto";
			this._ctrCheckBoxConnectAuto.Size = new Size(492, 27);
			this._ctrCheckBoxConnectAuto.TabIndex = 5;
			this._ctrCheckBoxConnectAuto.Text = "Connect automatically on insecure WiFi networks";
			this._ctrCheckBoxConnectAuto.UseSelectable = true;
			this._ctrCheckBoxConnectAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxConnectAuto_CheckedChanged);
			// 
			// _ctrCheckBoxReconnectAuto
			// 
			this._ctrCheckBoxReconnectAuto.AutoSize = true;
			this._ctrCheckBoxReconnectAuto.Dock = DockStyle.Fill;
			this._ctrCheckBoxReconnectAuto.FontSize = MetroCheckBoxSize.Tall;
			this._ctrCheckBoxReconnectAuto.FontWeight = MetroCheckBoxWeight.Light;
			this._ctrCheckBoxReconnectAuto.Location = new Point(3, 67);
			this._ctrCheckBoxReconnectAuto.Name = "_ctrCheckBoxReconnectAuto";
			this._ctrCheckBoxReconnectAuto.Size = new Size(492, 26);
			this._ctrCheckBoxReconnectAuto.TabIndex = 4;
			this._ctrCheckBoxReconnectAuto.Text = "Reconnect automatically if connection is dropped";
			this._ctrCheckBoxReconnectAuto.UseSelectable = true;
			this._ctrCheckBoxReconnectAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxReconnectAuto_CheckedChanged);
			// 
			// _ctrCheckBoxStartAuto
			// 
			this._ctrCheckBoxStartAuto.AutoSize = true;
			this._ctrCheckBoxStartAuto.Dock = DockStyle.Fill;
			this._ctrCheckBoxStartAuto.FontSize = MetroCheckBoxSize.Tall;
			this._ctrCheckBoxStartAuto.FontWeight = MetroCheckBoxWeight.Light;
			this._ctrCheckBoxStartAuto.Location = new Point(3, 35);
			this._ctrCheckBoxStartAuto.Name = "_ctrCheckBoxStartAuto";
			this._ctrCheckBoxStartAuto.Size = new Size(492, 26);
			this._ctrCheckBoxStartAuto.TabIndex = 3;
			this._ctrCheckBoxStartAuto.Text = "Start VPN Shield automatically at login";
			this._ctrCheckBoxStartAuto.UseSelectable = true;
			this._ctrCheckBoxStartAuto.CheckedChanged += new System.EventHandler(this.OnCheckBoxStartAuto_CheckedChanged);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.BackColor = Color.Transparent;
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this._ctrAdvancedOptionsLabel, 0, 0);
			this.tableLayoutPanel2.Location = new Point(35, 208);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
			this.tableLayoutPanel2.Size = new Size(498, 34);
			this.tableLayoutPanel2.TabIndex = 2;
			// 
			// _ctrAdvancedOptionsLabel
			// 
			this._ctrAdvancedOptionsLabel.AutoSize = true;
			this._ctrAdvancedOptionsLabel.Dock = DockStyle.Fill;
			this._ctrAdvancedOptionsLabel.FontSize = MetroLabelSize.Tall;
			this._ctrAdvancedOptionsLabel.FontWeight = MetroLabelWeight.Bold;
			this._ctrAdvancedOptionsLabel.Location = new Point(3, 0);
			this._ctrAdvancedOptionsLabel.Name = "_ctrAdvancedOptionsLabel";
			this._ctrAdvancedOptionsLabel.Size = new Size(492, 34);
			this._ctrAdvancedOptionsLabel.TabIndex = 0;
			this._ctrAdvancedOptionsLabel.Text = "Advanced ";
			this._ctrAdvancedOptionsLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _ctrCheckBoxShowCustom
			// 
			this._ctrCheckBoxShowCustom.AutoSize = true;
			this._ctrCheckBoxShowCustom.FontSize = MetroCheckBoxSize.Tall;
			this._ctrCheckBoxShowCustom.FontWeight = MetroCheckBoxWeight.Light;
			this._ctrCheckBoxShowCustom.Location = new Point(38, 536);
			this._ctrCheckBoxShowCustom.Name = "_ctrCheckBoxShowCustom";
			this._ctrCheckBoxShowCustom.Size = new Size(376, 25);
			this._ctrCheckBoxShowCustom.TabIndex = 4;
			this._ctrCheckBoxShowCustom.Text = "Show custom VPN networks in a list of servers";
			this._ctrCheckBoxShowCustom.UseSelectable = true;
			this._ctrCheckBoxShowCustom.Visible = false;
			// 
			// metroCheckBox6
			// 
			this.metroCheckBox6.AutoSize = true;
			this.metroCheckBox6.FontSize = MetroCheckBoxSize.Tall;
			this.metroCheckBox6.FontWeight = MetroCheckBoxWeight.Light;
			this.metroCheckBox6.Location = new Point(38, 567);
			this.metroCheckBox6.Name = "metroCheckBox6";
			this.metroCheckBox6.Size = new Size(399, 25);
			this.metroCheckBox6.TabIndex = 3;
			this.metroCheckBox6.Text = "Show advanced information about WiFi and VPN";
			this.metroCheckBox6.UseSelectable = true;
			this.metroCheckBox6.Visible = false;
			// 
			// _ctrComboBoxVpnTypes
			// 
			this._ctrComboBoxVpnTypes.DisplayMember = "Display";
			this._ctrComboBoxVpnTypes.FormattingEnabled = true;
			this._ctrComboBoxVpnTypes.ItemHeight = 23;
			this._ctrComboBoxVpnTypes.Location = new Point(35, 277);
			this._ctrComboBoxVpnTypes.Name = "_ctrComboBoxVpnTypes";
			this._ctrComboBoxVpnTypes.Size = new Size(498, 29);
			this._ctrComboBoxVpnTypes.TabIndex = 3;
			this._ctrComboBoxVpnTypes.UseSelectable = true;
			this._ctrComboBoxVpnTypes.ValueMember = "Value";
			this._ctrComboBoxVpnTypes.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxVpnTypes_SelectedIndexChanged);
			// 
			// _ctrLabel2
			// 
			this._ctrLabel2.AutoSize = true;
			this._ctrLabel2.FontSize = MetroLabelSize.Tall;
			this._ctrLabel2.Location = new Point(35, 249);
			this._ctrLabel2.Name = "_ctrLabel2";
			this._ctrLabel2.Size = new Size(388, 25);
			this._ctrLabel2.TabIndex = 3;
			this._ctrLabel2.Text = "Preferred VPN type (VPN Shield connection only):";
			this._ctrLabel2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _ctrComboBoxCustomVpns
			// 
			this._ctrComboBoxCustomVpns.DisplayMember = "Name";
			this._ctrComboBoxCustomVpns.FormattingEnabled = true;
			this._ctrComboBoxCustomVpns.ItemHeight = 23;
			this._ctrComboBoxCustomVpns.Location = new Point(38, 464);
			this._ctrComboBoxCustomVpns.Name = "_ctrComboBoxCustomVpns";
			this._ctrComboBoxCustomVpns.Size = new Size(498, 29);
			this._ctrComboBoxCustomVpns.TabIndex = 4;
			this._ctrComboBoxCustomVpns.UseSelectable = true;
			this._ctrComboBoxCustomVpns.ValueMember = "Id";
			this._ctrComboBoxCustomVpns.Visible = false;
			this._ctrComboBoxCustomVpns.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxVpns_SelectedIndexChanged);
			// 
			// _ctrLabel1
			// 
			this._ctrLabel1.FontSize = MetroLabelSize.Tall;
			this._ctrLabel1.Location = new Point(35, 309);
			this._ctrLabel1.Name = "_ctrLabel1";
			this._ctrLabel1.Size = new Size(498, 121);
			this._ctrLabel1.TabIndex = 6;
			this._ctrLabel1.Text = "While we recommend using our own VPN Shield subscription service, you can use your own existing VPN service instead. To do this, check the box below and select your service from the list.";
			this._ctrLabel1.TextAlign = ContentAlignment.MiddleLeft;
			this._ctrLabel1.Visible = false;
			this._ctrLabel1.WrapToLine = true;
			// 
			// _ctrCheckBoxUseCustomVpn
			// 
			this._ctrCheckBoxUseCustomVpn.AutoSize = true;
			this._ctrCheckBoxUseCustomVpn.FontSize = MetroCheckBoxSize.Tall;
			this._ctrCheckBoxUseCustomVpn.FontWeight = MetroCheckBoxWeight.Light;
			this._ctrCheckBoxUseCustomVpn.Location = new Point(35, 433);
			this._ctrCheckBoxUseCustomVpn.Name = "_ctrCheckBoxUseCustomVpn";
			this._ctrCheckBoxUseCustomVpn.Size = new Size(440, 25);
			this._ctrCheckBoxUseCustomVpn.TabIndex = 7;
			this._ctrCheckBoxUseCustomVpn.Text = "Use a custom VPN network as default VPN connection";
			this._ctrCheckBoxUseCustomVpn.UseSelectable = true;
			this._ctrCheckBoxUseCustomVpn.Visible = false;
			this._ctrCheckBoxUseCustomVpn.CheckedChanged += new System.EventHandler(this.OnCheckBoxCustomVpn_CheckedChanged);
			// 
			// MetroPreferences
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this._ctrCheckBoxUseCustomVpn);
			this.Controls.Add(this._ctrCheckBoxShowCustom);
			this.Controls.Add(this._ctrLabel1);
			this.Controls.Add(this.metroCheckBox6);
			this.Controls.Add(this._ctrComboBoxCustomVpns);
			this.Controls.Add(this._ctrComboBoxVpnTypes);
			this.Controls.Add(this._ctrLabel2);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "MetroPreferences";
			this.Size = new Size(718, 608);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
