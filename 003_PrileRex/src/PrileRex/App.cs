/*
 * Starts the app as a single instance, with a named mutex marking a running copy. Main sets up
 * usage measurement first, then tries to open the mutex. If it exists, the arguments and two fixed
 * commands go to MainFormFactory and this process ends. Otherwise it creates the mutex, hooks exit
 * and error handlers, registers services through Initialize and runs the main form. Leaving the UI
 * thread runs Deinitialize, and both exception events share one handler.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using CSharpAnalytics;

using PrileRex.Common;
using PrileRex.Common.Tools;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Controls;


namespace PrileRex
{
    static class App
    {
        /// <summary>
        /// Settings registers first because the logger level is read from it before the other
        /// services start. Any exception is logged and swallowed, so one failure leaves every later
        /// service unregistered while the app still runs.
        /// </summary>
        private static void Initialize()
        {
            try
            {
                VsLogger.Information("Application \"{0}\" started.", "VPN Shield");

                ISettingsService settingsService = VsServicesLocator.GetService<ISettingsService>();
                settingsService.RegisterService();

                VsLogger.Configure(settingsService.LoggerLevel);

                //initializing services
                // - monitors wlan and qos entries statuses

                VsServicesLocator.GetService<IWlanWatcherService>().RegisterService();
                VsServicesLocator.GetService<IVpnWatcherService>().RegisterService();

                // - manages created wlan and qos entries
                VsServicesLocator.GetService<IDataManagerService>().RegisterService();
                // - periodically updates statistic

                VsServicesLocator.GetService<IStatisticsService>().RegisterService();
                // - following all application state changes

                VsServicesLocator.GetService<IAppStateService>().RegisterService();
            }
            catch (Exception ex)
            {
                VsLogger.Error("App.Initialize: {0}", ex);
            }
        }

        /// <summary>
        /// Services are unregistered in a different order from Initialize, then the taskbar window
        /// (class Shell_TrayWnd, show code 1) is shown. The mutex step has its own try, so it still
        /// runs when service teardown throws.
        /// </summary>
        private static void Deinitialize()
        {
            try
            {
                VsLogger.Information("Application \"{0}\" finished.", "VPN Shield");

                // - manages created wlan and qos entries
                VsServicesLocator.GetService<IDataManagerService>().UnregisterService();

                // - following all application state changes
                VsServicesLocator.GetService<IAppStateService>().UnregisterService();

                // - monitors wlan and qos entries statuses
                VsServicesLocator.GetService<IWlanWatcherService>().UnregisterService();

                VsServicesLocator.GetService<IVpnWatcherService>().UnregisterService();

                // - periodically updates statistic
                VsServicesLocator.GetService<IStatisticsService>().UnregisterService();
                // !must be last call!
                VsServicesLocator.GetService<ISettingsService>().UnregisterService();

                int trayHandle = Common.Utility.NativeMethods.FindWindow("Shell_TrayWnd", "");
                Common.Utility.NativeMethods.ShowWindow(trayHandle, 1);
            }
            catch (Exception ex)
            {
                VsLogger.Error("App.Deinitialize.Services: {0}", ex);
            }

            try
            {
                Mutex mutex = Mutex.OpenExisting("vpn-shield-desktop");
                using (mutex)
                {

                }

                GC.KeepAlive(mutex);
            }
            catch (Exception ex)
            {
                VsLogger.Error("App.Deinitialize.Mutex: {0}", ex);
            }

        }

        /// The main entry point for the application.
        [STAThread]
        static void Main(params string[] args)
        {
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zenroren z o.o.", "VPN Shield");
            
            IDataService data = VsServicesLocator.GetService<IDataService>();

            AutoMeasurement.Instance = new WinFormAutoMeasurement(folderPath);
            // The lambda is evaluated on each call, so measurement sees the current network state
            // rather than the state at startup.
            AutoMeasurement.Instance.IsInternetAvailable = () => data.IsNetworkAvailable;

            AutoMeasurement.Start(new MeasurementConfiguration("UA-00000000-0", VsApplication.ProductShortName, VsApplication.Version.ToString()));

            Analytics.CheckAlivePing();

            try
            {
                // This throws when no mutex of this name exists, meaning no other copy is running,
                // and control goes to the catch block that starts the app.
                Mutex.OpenExisting("vpn-shield-desktop");

                // Another copy owns the mutex, so this process forwards its arguments, then the
                // fixed start and raise commands, and exits without showing UI.
                MainFormFactory.DoCommand(args, IntPtr.Zero);
                MainFormFactory.DoCommand(new string[] {"START_NOTIF_ARG"}, IntPtr.Zero);
                MainFormFactory.DoCommand(new string[] {"RAISE_FORM_ARG"}, IntPtr.Zero);
            }
            catch (Exception)
            {
                Mutex mutex = new Mutex(false, "vpn-shield-desktop");

                Application.ThreadExit += OnApplication_ThreadExit;
                Application.ThreadException += OnApplication_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += OnApplication_CurrentDomainException;

                Initialize();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(MainFormFactory.GetMainForm(args) as Form);
                // This keeps the mutex reachable until Application.Run returns. If it were
                // collected earlier, the name could vanish and a second copy would start as the
                // first.
                GC.KeepAlive(mutex);
            }
        }

        private static void OnApplication_ThreadExit(object sender, EventArgs e)
        {

            Deinitialize();
        }

        private static void OnApplication_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            OnApplication_Exception(e.Exception);
        }

        private static void OnApplication_CurrentDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            OnApplication_Exception(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// The tracked text is the message, a comma, then the stack trace in braces, so "Boom" with
        /// stack "at X" becomes "Boom, {at X}". The exception then goes to the app-state service,
        /// and the message box appears only in development.
        /// </summary>
        private static void OnApplication_Exception(Exception ex)
        {
            string msg = string.Format("{0}, {{{1}}}", ex.Message, ex.StackTrace);
            AutoMeasurement.Client.TrackException(msg, true);
           
            VsServicesLocator.GetService<IAppStateService>().HandleException(ex);
            
            if (VsApplication.IsDevEnvironment)
                MessageBox.Show(ex.ToString(), @"Error Occurred!!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
