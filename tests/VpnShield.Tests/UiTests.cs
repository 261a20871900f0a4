using System.Reflection;
using System.Windows.Forms;
using PrileRex.Common;
using PrileRex.Common.Tools.Services;
using PrileRex.Controls.Dialogs.Classic;
using PrileRex.Controls.Settings.Classic;
using Xunit;

namespace PrileRex.Tests
{
    /// <summary>
    /// The settings window's tabs and dialogs, driven through their own handlers (WinForms under Xvfb).
    /// </summary>
    [Collection("ApiServer")]
    public class UiTests
    {
        /// <summary>
        /// Makes the services anew from the assemblies loaded now, as a program start does.
        /// </summary>
        private sealed class Services : VsServicesLocator
        {
            public static void Restart()
            {
                Initialize();
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static bool Validate(string rule, params object[] args)
        {
            var helper = typeof(SignUpDialog).Assembly.GetType("PrileRex.Tools.Ui.ValidatorHelper");
            return (bool)helper.GetMethod(rule).Invoke(null, args);
        }

        [Fact]
        public void ValidatorRules()
        {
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
        public void SignUpRefusesInvalidEmailAndShortPasswordBeforeAnyCall()
        {
            using (var dialog = new SignUpDialog())
            {
                var register = Field<Button>(dialog, "_ctrButtonRegister");
                Field<TextBox>(dialog, "_ctrTextBoxUserName").Text = "new_user";
                Field<TextBox>(dialog, "_ctrTextBoxPassword1").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "secret";
                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = "new_user@example.com";
                Assert.True(register.Enabled);

                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = "new_user.example.com";
                Assert.False(register.Enabled);

                Field<TextBox>(dialog, "_ctrTextBoxEmail").Text = "new_user@example.com";
                Field<TextBox>(dialog, "_ctrTextBoxPassword1").Text = "abc";
                Field<TextBox>(dialog, "_ctrTextBoxPassword2").Text = "abc";
                Assert.False(register.Enabled);
            }
        }

        [Fact]
        public void GeneralTabCheckBoxesAreSavedAndShownAfterRestart()
        {
            TestStorage.Use();
            Services.Restart();
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                Assert.True(Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked);
                Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked = false;
                Field<CheckBox>(tab, "_ctrCheckBoxConnectAuto").Checked = false;
            }

            var saved = new VsApplicationSettings();
            saved.Load();
            Assert.False(saved.ReconnectAutomatically);
            Assert.False(saved.ConnectAutomatically);
            Assert.True(saved.StartAutomatically);

            Services.Restart();
            using (var tab = new GeneralSettings())
            {
                tab.Initialize();
                Assert.False(Field<CheckBox>(tab, "_ctrCheckBoxReconnectAuto").Checked);
                Assert.False(Field<CheckBox>(tab, "_ctrCheckBoxConnectAuto").Checked);
                Assert.True(Field<CheckBox>(tab, "_ctrCheckBoxStartAuto").Checked);
            }
        }
    }
}
