/*
 * Base control for settings pages that gives subclasses services resolved on first use from
 * VsServicesLocator. Four services are cached in static fields shared by every instance, while the
 * API service is cached per instance.
 */
#region

using System.ComponentModel;
using PrileRex.Common.Resources;
using PrileRex.Common.Tools.Enums;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using MetroFramework.Controls;

#endregion

namespace PrileRex.Controls.Settings.Metro
{
    public class MetroBaseSettings : MetroUserControl
    {
        private static IDataService _data;
        private static ISettingsService _settings;
        private static IDataManagerService _dataManager;
        private static IAppStateService _appState;
        private IPrileRexApiService _prileRexApi;
        private IContainer components;

        /// <summary>
        /// The first access asks the locator and stores the result; if it returns null, the next
        /// access asks again.
        /// </summary>
        protected IDataService Data => _data ?? (_data = VsServicesLocator.GetService<IDataService>());
        protected ISettingsService Settings => _settings ?? (_settings = VsServicesLocator.GetService<ISettingsService>());

        protected IDataManagerService DataManager
            => _dataManager ?? (_dataManager = VsServicesLocator.GetService<IDataManagerService>());

        protected IAppStateService State => _appState ?? (_appState = VsServicesLocator.GetService<IAppStateService>());

        /// <summary>
        /// Unlike the other services, this cache is per instance, so each new control resolves it
        /// once more.
        /// </summary>
        protected IPrileRexApiService PrileRexApi => _prileRexApi ?? (_prileRexApi = VsServicesLocator.GetService<IPrileRexApiService>());

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Name = "MetroBaseSettings";
            ResumeLayout(false);
        }
    }
}
