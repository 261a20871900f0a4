/*
 * Checks that settings loaded with no saved file come up at version 2 with the asserted defaults,
 * and that changed values survive a save and a reload by a new instance; a second test checks that
 * text put through VsCryptography encryption decrypts back to the same string.
 */
using System.IO;
using PrileRex.Common;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Utility;
using Xunit;

namespace PrileRex.Tests
{
    public class VsApplicationSettingsTests
    {
        [Fact]
        public void NewSettingsAreUpgradedToVersion2AndSavedValuesLoadBack()
        {
            var file = Path.Combine(TestStorage.Use(), "VPN Shield.settings");
            // Deleting the file first means Load finds no saved settings, so the asserted values
            // are what a fresh object holds after Load.
            File.Delete(file);

            var settings = new VsApplicationSettings();
            settings.Load();
            Assert.Equal(2, settings.SettingsVersion);
            Assert.Equal(VpnStrategyUi.L2TP, settings.DefaultVpnStrategy);
            Assert.Equal(120, settings.WaitServerTaskTimeout);
            Assert.Equal(60, settings.WaitToTaskTimeout);
            Assert.True(settings.StartAutomatically);

            settings.StartAutomatically = false;
            settings.AccountLogin = "someone";
            settings.Save();

            // A separate instance is used so the checked values must come from the saved file, not
            // from the object that set them.
            var loaded = new VsApplicationSettings();
            loaded.Load();
            Assert.False(loaded.StartAutomatically);
            Assert.Equal("someone", loaded.AccountLogin);
            Assert.Equal(VpnStrategyUi.L2TP, loaded.DefaultVpnStrategy);
            File.Delete(file);
        }

        [Fact]
        public void EncryptedTextDecryptsBack()
        {
            string encrypted, decrypted;
            Assert.True(VsCryptography.Encrypt("profile data", out encrypted));
            // This check stops an Encrypt that returns its input unchanged from passing the round
            // trip.
            Assert.NotEqual("profile data", encrypted);
            Assert.True(VsCryptography.Decrypt(encrypted, out decrypted));
            Assert.Equal("profile data", decrypted);
        }
    }
}
