/*
 * When it is constructed on Windows version 6.2 or later, it loads a WinStore assembly by file
 * path from the application's base directory, finds a named type there and instantiates it as
 * IWinStoreApplication. Any failure is logged as a warning and leaves the wrapper without an
 * instance. Every other member checks that instance. On older systems or after a failed load,
 * IsAssemblyLoaded and IsInstalled are false and Launch does nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Tools.WinStore
{
#pragma warning disable 1591, 419

    /// <summary>
    /// Implement IWinStoreApplication interface for provide access to WinStoreApplication but WinStoreApplication don't depend on WinStoreApplicationWrapper type.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Legacy code")]
    public class WinStoreApplicationWrapper : IWinStoreApplicationWrapper
    {
        #region Constructor

        /// <summary>
        /// Initializa new instance of WinStoreApplicationWrapper.
        /// </summary>
        public WinStoreApplicationWrapper()
        {
            if (!CanInstall)
            {
                return;
            }

            try
            {
                // A missing or unloadable file throws here and lands in the catch below.
                var assembly = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Torvarel.VpnShield.WinStore.dll"));
                var type = assembly.GetType("Torvarel.VpnShield.WinStore.WinStoreApplication");
                if (type == null)
                {
                    // These throws route a missing type into the same catch and warning as a load
                    // failure.
                    throw new Exception("Couldn't load Torvarel.VpnShield.WinStore.WinStoreApplication type.");
                }

                // The as-cast yields null if the created type does not implement
                // IWinStoreApplication, which the check below turns into an error.
                _instance = Activator.CreateInstance(type) as IWinStoreApplication;
                if (_instance == null)
                {
                    throw new Exception("Couldn't create instance of Torvarel.VpnShield.WinStore.WinStoreApplication type.");
                }
            }
            catch (Exception exception)
            {
                // Clearing the field makes IsAssemblyLoaded report false after any failure.
                _instance = null;
                const string message = "Error occurred during load WinStore assembly. \r\n{0}";
                VsLogger.Warning(message, exception);
            }
        }

        #endregion

        #region Properties

        public bool CanInstall
        {
            [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Environment.OSVersion")]
            get
            {
                // Compares against 6.2. For example, version 6.1 gives false, and the constructor
                // then skips loading entirely.
                return Environment.OSVersion.Version >= new Version(6, 2);
            }
        }

        public bool IsAssemblyLoaded
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Gets whether application is installed.
        /// </summary>
        public bool IsInstalled
        {
            // The null check short-circuits, so the instance is only queried when it was created.
            get { return _instance != null && _instance.IsInstalled; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Launch installed application instance
        /// </summary>
        public void Launch()
        {
            if (_instance != null)
            {
                _instance.Launch();
            }
        }

        #endregion

        #region Fields

        private IWinStoreApplication _instance;

        #endregion
    }
}
