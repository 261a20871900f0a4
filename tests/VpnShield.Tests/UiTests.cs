/*
 * Drives the settings tabs and account dialogs by setting their private controls and calling their
 * private handlers through reflection, against the account API server shared with the tray tests.
 * WithoutWaits sets the program's server and task waits to zero, so every request counts as too
 * slow. ClickWithoutWait then closes the message box a handler shows and returns its texts. The
 * dialog tests check which message appears and that the dialog does not close with OK. The
 * general-tab tests check checkbox state saved to the settings file and to the task list file. The
 * advanced-tab tests check that a VPN type change reaches both the setting and existing profiles.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrileRex.Common;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using PrileRex.Controls.Dialogs.Classic;
using PrileRex.Controls.Settings.Classic;
using PrileRex.Tools.Services;
using PrileRex.Tools.Ui;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// The settings window's tabs and dialogs, driven through their own handlers (WinForms under Xvfb), against the
    /// account API stand-in.
    /// </summary>
    [Collection("ApiServer")]
    public class UiTests
    {
        /// <summary>
        /// Makes the services anew from the assemblies loaded now, as a program start does.
        /// </summary>
        private sealed class Services : VsServicesLocator
        {
            /// <summary>
            /// Exposes Initialize so a test can rebuild the services, after which a new tab must
            /// read the saved settings again.
            /// </summary>
            public static void Restart()
            {
                Initialize();
            }
        }

        public UiTests()
        {
            TestStorage.Use();
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T; a misspelt name throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Lowers the program's waits for the server and for its own tasks to none; the returned call restores them.
        /// </summary>
        private static Action WithoutWaits()
        {
            VsServicesLocator.GetService<ISettingsService>();
            // Raw is a non-public static property of SettingsService. The two timeouts changed
            // here live on the object it returns, and restore writes back to that same object.
            var raw = (VsApplicationSettings)typeof(SettingsService).GetProperty("Raw", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Both old values are kept before zeroing, so the returned delegate puts them back
            // exactly.
            double server = raw.WaitServerTaskTimeout, task = raw.WaitToTaskTimeout;
            raw.WaitServerTaskTimeout = raw.WaitToTaskTimeout = 0;
            return () =>
            {
                raw.WaitServerTaskTimeout = server;
                raw.WaitToTaskTimeout = task;
            };
        }

        /// <summary>
        /// Calls a dialog's click handler as a click does, with no wait for the server, answering the message box
        /// that it shows; returns the box's texts. The server's late answer is let end before the next test.
        /// </summary>
        private static string ClickWithoutWait(Form dialog, string handler)
        {
            var texts = string.Empty;
            var restore = WithoutWaits();
            // A WinForms timer ticks every 50 ms while the handler's modal message box runs its
            // message loop, so open message boxes are found and closed from the tick.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        // The texts of every closed box are gathered from all its private string
                        // fields, joined by "|" and appended to the result.
                        texts += string.Join("|", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box)));
                        box.Close();
                    }
                };
                timer.Start();
                try
                {
                    // The handler is called with a null sender and empty event arguments.
                    dialog.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                }
                finally
                {
                    // Waits are restored before the one-second pause, so that pause runs with
                    // normal timeouts.
                    restore();
                    Thread.Sleep(1000);
                }
            }
            return texts;
        }

        private static string Register()
        {
            // The login is "w" plus ten hex digits, eleven characters in all.
            var login = "w" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Error error = null;
            Assert.True(VsServicesLocator.GetService<IPrileRexApiService>().Register(login, "secret", login + "@example.com", ref error));
            return login;
        }

        private static bool Validate(string rule, params object[] args)
        {
            // ValidatorHelper is looked up by full name in the dialogs' assembly, and the named
            // public static rule is invoked with the given arguments.
            var helper = typeof(SignUpDialog).Assembly.GetType("PrileRex.Tools.Ui.ValidatorHelper");
            return (bool)helper.GetMethod(rule).Invoke(null, args);
        }

        [Fact]
        public void ValidatorRules()
        {
            // Logins allow letters, digits, underscore and hyphen, but not spaces or an empty
            // string. Five characters is the shortest password accepted and four is refused. An
            // empty email passes only when the second argument is false, and an address without
            // "@" fails.
            Assert.True(Validate("IsValidLogin", "user_1-x"));
            Assert.False(Validate("IsValidLogin", "user 1"));
            Assert.False(Validate("IsValidLogin", ""));
            Assert.True(Validate("IsValidPassword", "12345"));
            Assert.False(Validate("IsValidPassword", "1234"));
            Assert.True(Validate("IsValidEmail", "", false));
            Assert.False(Validate("IsValidEmail", "", true));
            Assert.True(Validate("IsValidEmail", "a@example.com", true));
            Assert.False(Validate("IsValidEmail", "a.example.com", false));
        }

        [Fact]
        public void SignUpRefusesShortOrUnmatchedPasswordBeforeAnyCall()
        {
            using (var dialog = new SignUpDialog())
            {
                // The Register button's Enabled state follows the fields as their Text changes,
                // with no click needed.
                var register = Field<Button>(dialog, "_ctrButtonRegister");
                Field<TextBox>(dialog, "_ctrTextBoxUserName").Text = "new_user";
                Field<TextBox>(dialog, "_ctrTextBoxPassword1").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = "new_user@example.com";
                // Matching six-character passwords and a valid email enable registration.
                Assert.True(register.Enabled);

                // A mismatched confirmation disables registration, and so do matching passwords of
                // three characters.
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "secret2";
                Assert.False(register.Enabled);

                Field<TextBox>(dialog, "_ctrTextBoxPassword1").Text = "abc";
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "abc";
                Assert.False(register.Enabled);
            }
        }

        [Fact]
        public void SignInSlowerThanTheWaitIsNoSignIn()
        {
            // The account exists, so the failure message can only come from the zero wait and not
            // from wrong credentials.
            var login = Register();
            using (var dialog = new SignInDialog())
            {
                Field<TextBox>(dialog, "_ctrTextBoxUserName").Text = login;
                Field<TextBox>(dialog, "_ctrTextBoxPassword").Text = "secret";
                Assert.Contains(Strings.SignInFailMessage, ClickWithoutWait(dialog, "OnButtonSignIn_Click"));
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void SignUpSlowerThanTheWaitIsNoSignUp()
        {
            // This login is new and unregistered; the expected text is the registration failure
            // template filled in with it.
            var login = "w" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var dialog = new SignUpDialog())
            {
                Field<TextBox>(dialog, "_ctrTextBoxUserName").Text = login;
                Field<TextBox>(dialog, "_ctrTextBoxPassword1").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = login + "@example.com";
                Assert.Contains(string.Format(Strings.RegisterUserFailTplMessage, login), ClickWithoutWait(dialog, "OnButtonRegister_Click"));
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void RecoverSlowerThanTheWaitIsNotReportedSent()
        {
            var login = Register();
            using (var dialog = new RecoverPasswordDialog())
            {
                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = login + "@example.com";
                // Recovery for a registered email must still report failure when the reply outruns
                // the zero wait.
                Assert.Contains(Strings.AccountRecoverFailMessage, ClickWithoutWait(dialog, "OnButtonSubmit_Click"));
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void ChangePasswordSlowerThanTheWaitIsNotReportedFailed()
        {
            // The registered account's password is "secret", the old password typed below.
            Register();
            using (var dialog = new ChangePasswordDialog())
            {
                Field<TextBox>(dialog, "_ctrTextBoxOldPassword").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxNewPassword1").Text = "secret2";
                Field<TextBox>(dialog, "_ctrTextBoxNewPassword2").Text = "secret2";
                var texts = ClickWithoutWait(dialog, "OnButtonChange_Click");
                // A too-slow change must show the server response error text and not the
                // change-password failure text.
                Assert.Contains(Strings.error_server_responce_error, texts);
                Assert.DoesNotContain(Strings.ChangePasswordFailMessage, texts);
            }
        }

        [Fact]
        public void GeneralTabCheckBoxesAreSavedAndShownAfterRestart()
        {
            var home = TestStorage.Use();
            // Stub programs, four directories above the test assembly, go first on PATH, so
            // commands the tab starts resolve to them.
            var stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UiTests).Assembly.Location), "../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            bool start, reconnect;
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                // Each checkbox is set to the opposite of its loaded value, so the test makes a
                // change whichever way it started.
                start = !Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked;
                reconnect = !Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked;
                Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked = start;
                Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked = reconnect;
            }

            // A fresh settings object loaded from disk shows what the tab saved.
            var saved = new VsApplicationSettings();
            saved.Load();
            Assert.Equal(start, saved.StartAutomatically);
            Assert.Equal(reconnect, saved.ReconnectAutomatically);
            // With autostart on, tasks.txt in the temporary folder must list the product's short
            // name; with it off, the name must be absent.
            Assert.Equal(start, File.ReadAllLines(Path.Combine(home, "tasks.txt")).Contains(VsApplication.ProductShortName));

            // After the services are rebuilt, a new tab must show the saved values; the last two
            // lines flip them back.
            Services.Restart();
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                Assert.Equal(start, Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked);
                Assert.Equal(reconnect, Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked);
                Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked = !start;
                Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked = !reconnect;
            }
        }

        [Fact]
        public void GeneralTabSaveOrLogOnTaskSlowerThanTheWaitStaysInTheHandler()
        {
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                var restore = WithoutWaits();
                try
                {
                    // With zero waits, the save and logon-task work behind each checkbox outlasts
                    // the wait. The test passes if no exception escapes the handlers.
                    Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked ^= true;
                    Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked ^= true;
                }
                finally
                {
                    restore();
                }
                // Toggling again after the waits are restored puts both settings back.
                Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked ^= true;
                Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked ^= true;
            }
        }

        [Fact]
        public void GeneralTabFailingSaveOrLogOnTaskStaysInTheHandler()
        {
            var home = TestStorage.Use();
            var bin = Directory.CreateDirectory(Path.Combine(home, "failing-bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "schtasks"), "#!/bin/sh\nexit 1\n"); // a scheduler that refuses every task
            // chmod makes the script executable, so the PATH lookup can run it.
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "schtasks") + "\"").WaitForExit();
            var settingsFile = Path.Combine(home, "VPN Shield.settings");
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                var start = Field<CheckBox>(tab, "_ctrCheckBoxStartAuto");
                start.Checked = false;
                // Replacing the settings file with a directory of the same name makes saving fail
                // while the reconnect box is toggled.
                File.Delete(settingsFile);
                Directory.CreateDirectory(settingsFile);
                try
                {
                    Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked ^= true;
                    // The directory is removed before autostart is turned on, so that step fails
                    // only through the refusing scheduler.
                    Directory.Delete(settingsFile);
                    start.Checked = true;
                }
                finally
                {
                    // PATH is restored and any leftover directory removed, even if a handler
                    // throws.
                    Environment.SetEnvironmentVariable("PATH", path);
                    if (Directory.Exists(settingsFile))
                        Directory.Delete(settingsFile);
                }
                // This second toggle cancels the one made under the failing save.
                Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked ^= true;
            }
        }

        [Fact]
        public void AdvancedTabVpnTypeSlowerThanTheWaitStaysInTheHandler()
        {
            var settings = VsServicesLocator.GetService<ISettingsService>();
            var original = settings.DefaultVpnStrategy;
            // The target is the other of the two types, so the selection is a real change.
            var target = original == VpnStrategyUi.PPTP ? VpnStrategyUi.L2TP : VpnStrategyUi.PPTP;
            using (var tab = new AdvancedSettings())
            {
                tab.Initialize();
                var types = Field<ComboBox>(tab, "_ctrComboBoxVpnTypes");
                var restore = WithoutWaits();
                try
                {
                    types.SelectedItem = types.Items.Cast<PairRecord>().First(item => Equals(item.Value, target));
                }
                finally
                {
                    restore();
                }
                // The strategy setting must reach the target within five seconds, even though the
                // handler ran with zero waits.
                Assert.True(SpinWait.SpinUntil(() => settings.DefaultVpnStrategy == target, 5000));
                types.SelectedItem = types.Items.Cast<PairRecord>().First(item => Equals(item.Value, original));
            }
        }

        [Fact]
        public void AdvancedTabVpnTypeReachesTheProgramsProfiles()
        {
            TestStorage.Use();
            var settings = VsServicesLocator.GetService<ISettingsService>();
            var original = settings.DefaultVpnStrategy;
            var target = original == VpnStrategyUi.PPTP ? VpnStrategyUi.L2TP : VpnStrategyUi.PPTP;
            var name = "VPN Shield " + Guid.NewGuid().ToString("N");
            // A profile with the program's name prefix and the current type is created in the
            // store and then marked as defined.
            new VpnEntry
                {
                    Name = name,
                    Address = "127.0.0.1",
                    Strategy = (VpnStrategy)original,
                    Device = new VpnDevice((VpnStrategy)original),
                    Credential = new VpnCredential { UserName = "user", Password = "secret", SharedSecret = "psk" },
                }.Create();
            settings.AddDefinedVpn(Load(name).Id);
            try
            {
                using (var tab = new AdvancedSettings())
                {
                    tab.Initialize();
                    var types = Field<ComboBox>(tab, "_ctrComboBoxVpnTypes");
                    // The combo must offer exactly two types.
                    Assert.Equal(2, types.Items.Count);
                    types.SelectedItem = types.Items.Cast<PairRecord>().First(item => Equals(item.Value, target));
                    // Selecting the new type must rewrite the stored profile's strategy as well as
                    // the setting.
                    Assert.Equal((VpnStrategy)target, Load(name).Strategy);
                    Assert.Equal(target, settings.DefaultVpnStrategy);
                    types.SelectedItem = types.Items.Cast<PairRecord>().First(item => Equals(item.Value, original));
                }
            }
            finally
            {
                Load(name).Delete();
            }
        }

        /// <summary>
        /// Reads all entries from the store afresh and returns the one with this name, so each call
        /// sees the current stored state.
        /// </summary>
        private static VpnEntry Load(string name)
        {
            var entries = new VpnEntries();
            entries.Load();
            return entries.Get(name);
        }
    }
}
