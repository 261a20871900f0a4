/*
 * A base form for Metro-styled dialogs that hands subclasses shared application services, each
 * looked up through VsServicesLocator on first use and then cached in a private field. Subclasses
 * close through Close(DialogResult), which records the outcome before the form shuts, and any
 * components container is disposed together with the form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using MetroFramework.Forms;

namespace PrileRex.Controls.Dialogs.Metro
{
    [ToolboxItem(false)]
    public class MetroBaseDialog : MetroForm
    {
        private IDataService _data;
        private ISettingsService _settings;
        private IDataManagerService _dataManager;
        private IAppStateService _appState;
        private IPrileRexApiService _prileRexApi;
        private IContainer components;

        /// <summary>
        /// The field is filled only while it is null. If the locator returns null, the next access
        /// asks it again.
        /// </summary>
        protected IDataService Data => _data ?? (_data = VsServicesLocator.GetService<IDataService>());

        protected ISettingsService Settings => _settings ?? (_settings = VsServicesLocator.GetService<ISettingsService>());

        protected IDataManagerService DataManager => _dataManager ?? (_dataManager = VsServicesLocator.GetService<IDataManagerService>());

        protected IAppStateService State => _appState ?? (_appState = VsServicesLocator.GetService<IAppStateService>());

        protected IPrileRexApiService PrileRexApi => _prileRexApi ?? (_prileRexApi = VsServicesLocator.GetService<IPrileRexApiService>());

        protected void Close(DialogResult result)
        {
            // The result is set before Close so that code waiting on ShowDialog reads this value
            // once the form has closed.
            DialogResult = result;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(626, 265);
            MaximizeBox = false;
            MinimizeBox = false;
            Movable = false;
            Resizable = false;
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
