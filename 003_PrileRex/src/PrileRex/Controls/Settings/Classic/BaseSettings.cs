/*
 * Base class for the classic settings controls that gives them services from VsServicesLocator.
 * Each service is fetched on its first use and then cached. Four of the caches are static fields,
 * so every settings control shares one lookup result for each of those services.
 */
using System.Windows.Forms;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;

namespace PrileRex.Controls.Settings.Classic
{
    public class BaseSettings : UserControl
    {
        #region Inject service
        
        private static IDataService _data;
        protected IDataService Data
        {
            // The lookup repeats only while the cached value is still null.
            get { return _data ?? (_data = VsServicesLocator.GetService<IDataService>());}
        }

        private static ISettingsService _settings;
        protected ISettingsService Settings
        {
            get { return _settings ?? (_settings = VsServicesLocator.GetService<ISettingsService>());}
        }

        private static IDataManagerService _dataManager;
        protected IDataManagerService DataManager
        {
            get { return _dataManager ?? (_dataManager = VsServicesLocator.GetService<IDataManagerService>());}
        }

        private static IAppStateService _appState;
        protected IAppStateService State
        {
            get { return _appState ?? (_appState = VsServicesLocator.GetService<IAppStateService>());}
        }

        /// <summary>
        /// Unlike the four fields above, this cache is per instance, so each control looks up the
        /// API service on its own.
        /// </summary>
        private IPrileRexApiService _torvarelApi;
        protected IPrileRexApiService TorvarelApi
        {
            get { return _torvarelApi ?? (_torvarelApi = VsServicesLocator.GetService<IPrileRexApiService>());}
        }

        #endregion
    }
}
