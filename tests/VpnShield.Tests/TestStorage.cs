using System;
using System.IO;
using System.Reflection;
using PrileRex.Common;

namespace PrileRex.Tests
{
    /// <summary>
    /// Points the program's storage folder and the Windows stand-in's folder at fresh temporary folders.
    /// </summary>
    internal static class TestStorage
    {
        public static string Use()
        {
            var dir = Path.Combine(Path.GetTempPath(), "vpnshield-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            typeof(VsApplication).GetField("_storageDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
            Environment.SetEnvironmentVariable("VPNSHIELD_WIN32_HOME", dir);
            return dir;
        }
    }
}
