/*
 * Checks that each VsLogger level ends up as a line in eventlog.txt under a home folder named by
 * the VPNSHIELD_WIN32_HOME environment variable, and that VsApplication.MachineId returns a value.
 */
using System;
using System.IO;
using System.Linq;
using PrileRex.Common;
using PrileRex.Common.Tools.Wel;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// The logger writes through the event log calls (advapi32), here the stubs/win32 stand-in.
    /// </summary>
    public class VsLoggerTests
    {
        private static readonly string Home = GetHome();

        /// <summary>
        /// Points the stand-in at a temp folder unless the run already names one.
        /// </summary>
        private static string GetHome()
        {
            // An existing value is kept, so a run can choose the folder; otherwise a new folder
            // name is built from a GUID and published in the variable.
            var home = Environment.GetEnvironmentVariable("VPNSHIELD_WIN32_HOME");
            if (string.IsNullOrEmpty(home))
            {
                home = Path.Combine(Path.GetTempPath(), "vpnshield-tests-" + Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("VPNSHIELD_WIN32_HOME", home);
            }

            return home;
        }

        [Fact]
        public void EachLevelIsWrittenToTheEventLog()
        {
            // The GUID marks this test's lines, so lines already in the shared eventlog.txt from
            // other tests or runs are filtered out.
            var id = Guid.NewGuid().ToString("N");
            // Information goes through a format argument, so the match also shows that {0} was
            // filled in.
            VsLogger.Information("info {0}", id);
            VsLogger.Warning("warning " + id);
            VsLogger.Error("error " + id);

            var lines = File.ReadAllLines(Path.Combine(Home, "eventlog.txt")).Where(l => l.Contains(id)).ToArray();
            // Each line loses everything up to its first tab, then the id; for example
            // "…\tInformation\tVPN Shield\tinfo <id>" becomes "Information\tVPN Shield\tinfo ",
            // and the three results must come in the order the calls were made.
            Assert.Equal(
                new[] { "Information\tVPN Shield\tinfo ", "Warning\tVPN Shield\twarning ", "Error\tVPN Shield\terror " },
                lines.Select(l => l.Substring(l.IndexOf('\t') + 1).Replace(id, string.Empty)));
        }

        [Fact]
        public void MachineIdAnswersWithoutWmi()
        {
            Assert.NotNull(VsApplication.MachineId);
        }
    }
}
