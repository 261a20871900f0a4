/*
 * Opens either a local marker file or a Windows Store page, depending on whether any package
 * installed for the current user comes from one of the listed publisher ids. The constructor
 * builds both targets and makes sure the marker file and its folder exist. Launch re-checks
 * IsInstalled on every call and starts the chosen target as a process.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using PrileRex.Common;
using PrileRex.Common.Tools.WinStore;

namespace PrileRex.WinStore
{
    public class WinStoreApplication : IWinStoreApplication
    {
        public WinStoreApplication()
        {
            _launchedStore =
                "ms-windows-store:PDP?PFN=YOUR_PACKAGE_FAMILY_NAME&sessionId=YOUR_SESSION_ID&form=WEBPDP";
            var folder = VsApplication.StorageDir;
            _launchedFile = Path.Combine(folder,
                string.Format(CultureInfo.InvariantCulture, "{0}.prilerex-subscription", "PrileRex"));
            // The folder has to exist before File.Create runs, or creating the file would fail.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            if (!File.Exists(_launchedFile))
                using (File.Create(_launchedFile))
                {
                }
        }

        public bool IsInstalled
        {
            get
            {
                // ToArray gathers the package list once, so it is not enumerated again for each
                // publisher id.
                var packages = new Windows.Management.Deployment.PackageManager().FindPackagesForUser(string.Empty).ToArray();
                return
                    _publishersId.Any(
                        publisherId =>
                            packages.Any(
                                t => string.Equals(t.Id.PublisherId, publisherId, StringComparison.InvariantCultureIgnoreCase)));
            }
        }

        public void Launch()
        {
            if (IsInstalled)
                Launch(_launchedFile);
            else
                Launch(_launchedStore);
        }

        private string _launchedStore;
        private string _launchedFile;
        private string[] _publishersId = {"1ttk5bre9pw6j", "2zm6z74hr5n3c"};

        private void Launch(string file)
        {
            // Disposing the Process object only releases its handle; the started program keeps
            // running.
            using (var process = new Process {StartInfo = new ProcessStartInfo {FileName = file}})
            {
                process.Start();
            }
        }
    }
}
