/*
 * Registers a Windows scheduled task, named after the product's short name, that starts the
 * program at logon with highest privileges, and removes it again, by running schtasks hidden with
 * its error output captured. A failed create is logged and thrown; a failed delete is ignored, so
 * removing a missing task is harmless.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using PrileRex.Common;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;

namespace VpnShield.TaskScheduler
{
    /// <summary>
    /// The Windows task scheduler's task that starts the program when the user logs on.
    /// </summary>
    public class ApplicationLogOnTask : IDisposable
    {
        private static string TaskName
        {
            get { return VsApplication.ProductShortName; }
        }

        /// <summary>
        /// Creates or replaces the task.
        /// </summary>
        public void Add()
        {
            // When there is no entry assembly, e.g. under an unmanaged host, this assembly's path
            // is used instead.
            var program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            // /F replaces an existing task; the path is wrapped in escaped quotes so that spaces
            // in it survive.
            Run(string.Format(CultureInfo.InvariantCulture, "/Create /F /SC ONLOGON /RL HIGHEST /TN \"{0}\" /TR \"\\\"{1}\\\"\"", TaskName, program.Location));
        }

        /// <summary>
        /// Deletes the task if it exists.
        /// </summary>
        public void Remove()
        {
            Run(string.Format(CultureInfo.InvariantCulture, "/Delete /F /TN \"{0}\"", TaskName), true);
        }

        public void Dispose()
        {
        }

        private static void Run(string arguments, bool mayBeMissing = false)
        {
            var startInfo = new ProcessStartInfo("schtasks", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };

            using (var process = Process.Start(startInfo))
            {
                // Reading stderr to the end before waiting avoids a deadlock when the pipe buffer
                // fills.
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0 && !mayBeMissing)
                {
                    VsLogger.Error("ApplicationLogOnTask: schtasks {0} failed: {1}", arguments, error);
                    throw new VsException(VsErrorType.CreateTask);
                }
            }
        }
    }
}
