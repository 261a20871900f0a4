/*
 * Base form for the dialogs, giving subclasses lazily resolved services and a helper that closes
 * with a chosen result. Each service property asks VsServicesLocator on first use and caches the
 * answer in its backing field. Because of the ?? test, a null answer is not cached and the lookup
 * is retried on the next access.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;

namespace PrileRex.Controls.Dialogs.Classic
{
    [ToolboxItem(false)]
    public class BaseDialog : Form
    {
        private IDataService _data;
        private ISettingsService _settings;
        private IDataManagerService _dataManager;
        private IAppStateService _appState;
        private IPrileRexApiService _torvarelApi;

        #region Services

        protected IDataService Data
        {
            get { return _data ?? (_data = VsServicesLocator.GetService<IDataService>()); }
        }

        protected ISettingsService Settings
        {
            get { return _settings ?? (_settings = VsServicesLocator.GetService<ISettingsService>()); }
        }

        protected IDataManagerService DataManager
        {
            get { return _dataManager ?? (_dataManager = VsServicesLocator.GetService<IDataManagerService>()); }
        }

        protected IAppStateService State
        {
            get { return _appState ?? (_appState = VsServicesLocator.GetService<IAppStateService>()); }
        }

        protected IPrileRexApiService TorvarelApi
        {
            get { return _torvarelApi ?? (_torvarelApi = VsServicesLocator.GetService<IPrileRexApiService>()); }
        }

        /// <summary>
        /// Sets DialogResult before calling Close so the caller of ShowDialog sees this result
        /// rather than the default.
        /// </summary>
        protected void Close(DialogResult result)
        {
            DialogResult = result;
            Close();
        }

        #endregion
    }
}
