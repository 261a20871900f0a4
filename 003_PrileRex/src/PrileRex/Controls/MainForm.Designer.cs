using System.ComponentModel;
using System.Windows.Forms;
using PrileRex.Controls.Settings.Classic;

namespace PrileRex.Controls
{
    public partial class MainForm
    {
        private TabControl _ctrTabs;
        
        private TabPage _ctrTabGeneral;
        private GeneralSettings _ctrGeneral;
        
        private TabPage _ctrTabSubscription;
        private SubscriptionSettings _ctrSubscription;
        
        private TabPage _ctrTabAdvanced;
        private AdvancedSettings _ctrAdvanced;

        private ImageList _ctrImages;

        private IContainer components = null;

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(MainForm));

            _ctrTabs = new TabControl();
            _ctrTabGeneral = new TabPage();
               _ctrGeneral = new GeneralSettings();
            _ctrTabSubscription = new TabPage();
               _ctrSubscription = new SubscriptionSettings();
            _ctrTabAdvanced = new TabPage();
               _ctrAdvanced = new AdvancedSettings();
            _ctrImages = new ImageList(components);
            _ctrTabs.SuspendLayout();
            _ctrTabGeneral.SuspendLayout();
            _ctrTabSubscription.SuspendLayout();
            _ctrTabAdvanced.SuspendLayout();
            SuspendLayout();


            #region _ctrTabs

            _ctrTabs.Controls.Add(_ctrTabGeneral);
            _ctrTabs.Controls.Add(_ctrTabSubscription);
            _ctrTabs.Controls.Add(_ctrTabAdvanced);
            
            _ctrTabs.Dock = DockStyle.Fill;
            _ctrTabs.ImageList = _ctrImages;
            _ctrTabs.Location = new System.Drawing.Point(0, 0);
            _ctrTabs.Name = "_ctrTabs";
            _ctrTabs.SelectedIndex = 0;
            _ctrTabs.RightToLeftLayout = true;
            _ctrTabs.Padding = new System.Drawing.Point(10, 3);
            _ctrTabs.ItemSize = new System.Drawing.Size(58, 36);
            _ctrTabs.Size = new System.Drawing.Size(484, 266);
            _ctrTabs.TabIndex = 0;
            _ctrTabs.SelectedIndexChanged += OnCtrTabs_SelectedIndexChanged;

            #endregion
            
            #region _ctrTabGeneral

            _ctrTabGeneral.Controls.Add(_ctrGeneral);
            _ctrTabGeneral.ImageKey = @"ImgTabGeneral32.png";
            _ctrTabGeneral.Location = new System.Drawing.Point(4, 40);
            _ctrTabGeneral.Name = "_ctrTabGeneral";
            _ctrTabGeneral.Padding = new Padding(3);
            _ctrTabGeneral.Size = new System.Drawing.Size(476, 222);
            _ctrTabGeneral.TabIndex = 0;
            _ctrTabGeneral.Text = @"General";
            _ctrTabGeneral.UseVisualStyleBackColor = true;
            
            _ctrGeneral.Dock = DockStyle.Fill;
            _ctrGeneral.IsInitialize = false;
            _ctrGeneral.Location = new System.Drawing.Point(3, 3);
            _ctrGeneral.Name = "_ctrGeneral";
            _ctrGeneral.Size = new System.Drawing.Size(470, 216);
            _ctrGeneral.TabIndex = 0;
            
            #endregion
            
            #region _ctrTabSubscription

            _ctrTabSubscription.Controls.Add(_ctrSubscription);
            _ctrTabSubscription.ImageKey = "ImgTabSubscription32.png";
            _ctrTabSubscription.Location = new System.Drawing.Point(4, 40);
            _ctrTabSubscription.Name = "_ctrTabSubscription";
            _ctrTabSubscription.Padding = new Padding(3);
            _ctrTabSubscription.Size = new System.Drawing.Size(476, 222);
            _ctrTabSubscription.TabIndex = 1;
            _ctrTabSubscription.Text = @"Subscription";
            _ctrTabSubscription.UseVisualStyleBackColor = true;
            
            _ctrSubscription.Dock = DockStyle.Fill;
            _ctrSubscription.IsInitialize = false;
            _ctrSubscription.Location = new System.Drawing.Point(3, 3);
            _ctrSubscription.Name = "_ctrSubscription";
            _ctrSubscription.Size = new System.Drawing.Size(470, 216);
            _ctrSubscription.TabIndex = 1;
            
            #endregion
            
            #region _ctrTabAdvanced            

            _ctrTabAdvanced.Controls.Add(_ctrAdvanced);
            _ctrTabAdvanced.ImageKey = "ImgTabAdvanced32.png";
            _ctrTabAdvanced.Location = new System.Drawing.Point(4, 40);
            _ctrTabAdvanced.Name = "_ctrTabAdvanced";
            _ctrTabAdvanced.Padding = new Padding(3);
            _ctrTabAdvanced.Size = new System.Drawing.Size(476, 222);
            _ctrTabAdvanced.TabIndex = 2;
            _ctrTabAdvanced.Text = @"Advanced";
            _ctrTabAdvanced.UseVisualStyleBackColor = true;

            _ctrAdvanced.Dock = DockStyle.Fill;
            _ctrAdvanced.IsInitialize = false;
            _ctrAdvanced.Location = new System.Drawing.Point(3, 3);
            _ctrAdvanced.Name = "_ctrAdvanced";
            _ctrAdvanced.Size = new System.Drawing.Size(470, 216);
            _ctrAdvanced.TabIndex = 0;
            
            #endregion
            
            #region _ctrImages

            _ctrImages.ImageStream = ((ImageListStreamer)(resources.GetObject("_ctrImages.ImageStream")));
            _ctrImages.TransparentColor = System.Drawing.Color.Transparent;
            _ctrImages.Images.SetKeyName( 0, @"ImgTabAdvanced32.png");
            _ctrImages.Images.SetKeyName( 1, @"ImgTabGeneral32.png");
            _ctrImages.Images.SetKeyName( 2, @"ImgTabSubscription32.png");

            #endregion
            
            
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(484, 266);
            Controls.Add(_ctrTabs);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = @"VPN Shield";
            WindowState = FormWindowState.Minimized;
            FormClosing += On_FormClosing;
            Load += On_Load;

            _ctrTabs.ResumeLayout(false);
            _ctrTabGeneral.ResumeLayout(false);
            _ctrTabSubscription.ResumeLayout(false);
            _ctrTabAdvanced.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
