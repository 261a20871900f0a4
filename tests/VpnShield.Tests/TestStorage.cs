using System;
using System.IO;
using System.Reflection;
using PrileRex.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrileRex.Tests
{
    /// <summary>
    /// Points the program's storage folder and the Windows stand-in's folder at one temporary folder for the run,
    /// and loads the program.
    /// </summary>
    internal static class TestStorage
    {
        /// <summary>
        /// Lazy runs the setup once for the whole run, on the first Use, so every test class shares
        /// one folder and one loaded program.
        /// </summary>
        private static readonly Lazy<string> Folder = new Lazy<string>(() =>
        {
            var dir = Path.Combine(Path.GetTempPath(), "vpnshield-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Sets the program's private static storage field by reflection, before the assembly
            // load below.
            typeof(VsApplication).GetField("_storageDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
            Environment.SetEnvironmentVariable("VPNSHIELD_WIN32_HOME", dir);

            // The program's assembly, loaded as when it runs, so that the service container finds its services.
            Assembly.Load("VpnShield");
            return dir;
        });

        /// <summary>
        /// Safe to call from every test constructor; only the first call does any work.
        /// </summary>
        public static string Use()
        {
            return Folder.Value;
        }
    }
}
