/*
 * Tests logging in through the main form's static InitEntityMgrProxy against the users file of a
 * reset installation. There the admin user logs in with password admin and is made to change it.
 * Login passes the dialog answers on in order, and Enter fills the new and repeated password of
 * the change dialog. The tests check the result, InstallationGUID, the registered installations
 * and the rules of ChangePasswordDialog.CheckInput.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SeeTec.Base;
using SeeTec.BusinessLogic;
using Xunit;

namespace AdministrationTool.Tests
{
    public class LoginTests
    {
        public LoginTests()
        {
            Installation.Reset();
        }

        private static Func<Form, DialogResult> Enter(string pass, string repeat)
        {
            return f =>
            {
                Ui.Find<TextBox>(f, "passTextBox").Text = pass;
                Ui.Find<TextBox>(f, "passRepeatTextBox").Text = repeat;
                return DialogResult.OK;
            };
        }

        private static Error Login(string pass, string pass2, params Func<Form, DialogResult>[] answers)
        {
            Error result = Error.Unknown;
            // The result is assigned inside the action so it is still there after the dialogs are
            // answered.
            Ui.Answer(() => result = SeeTecAdministration.InitEntityMgrProxy("admin", pass, pass2, 60000), answers);
            return result;
        }

        [Fact]
        public void AWrongPasswordFailsAndSetsNoInstallation()
        {
            Assert.Equal(Error.Unknown, Login("wrong", null));
            Assert.Equal(Guid.Empty, SeeTecAdministration.InstallationGUID);
            Assert.Empty(InstallationManager.GetInstance().GetInstallationIDs());
        }

        [Fact]
        public void CancellingTheForcedPasswordChangeFailsTheLogin()
        {
            // Cancelling the change dialog makes ChangePassword false, so Init disposes the
            // installation it had just registered.
            Assert.Equal(Error.Unknown, Login("admin", null, f => DialogResult.Cancel));
            Assert.Equal(Guid.Empty, SeeTecAdministration.InstallationGUID);
            Assert.Empty(InstallationManager.GetInstance().GetInstallationIDs());
        }

        [Fact]
        public void TheForcedPasswordChangeStoresTheNewPasswordAndClosingDisconnects()
        {
            string[] seen = null;
            Error result = Error.Unknown;
            // Four answers follow: mismatched passwords, OK on the error, matching passwords, then
            // OK on the success message. seen holds one entry per dialog, so entries 1 and 3 are
            // the two message boxes.
            seen = Ui.Answer(() => result = SeeTecAdministration.InitEntityMgrProxy("admin", "admin", null, 60000),
                Enter("Admin2026", "Admin2027"), f => DialogResult.OK, Enter("Admin2026", "Admin2026"), f => DialogResult.OK).ToArray();

            Assert.Equal(Error.OK, result);
            Assert.Equal("Error: The repeated password differs.", seen[1]);
            Assert.Equal("Information: The password has been changed.", seen[3]);
            Assert.Equal(new[] { SeeTecAdministration.InstallationGUID }, InstallationManager.GetInstance().GetInstallationIDs());

            // Closing the main form must disconnect and dispose the installation, leaving nothing
            // registered.
            Ui.OpenMainForm().Close();
            Assert.Empty(InstallationManager.GetInstance().GetInstallationIDs());
            // The old password now fails and the new one works. That last login's installation is
            // disposed at the end, so later tests start with nothing registered.
            Assert.Equal(Error.Unknown, Login("admin", null));
            Assert.Equal(Error.OK, Login("Admin2026", null));
            InstallationManager.GetInstance().GetInstallation(SeeTecAdministration.InstallationGUID).Dispose();
        }

        [Fact]
        public void AUserWithASecondPasswordMustGiveIt()
        {
            Assert.Equal(Error.OK, Login("admin", null, f =>
            {
                // Turning on the second password in the change dialog stores Second2026 as
                // password2 together with the new main password.
                Ui.Find<CheckBox>(f, "secondPassCheckBox").Checked = true;
                Ui.Find<TextBox>(f, "pass2TextBox").Text = "Second2026";
                Ui.Find<TextBox>(f, "pass2RepeatTextBox").Text = "Second2026";
                return Enter("Admin2026", "Admin2026")(f);
            }, f => DialogResult.OK));
            InstallationManager.GetInstance().GetInstallation(SeeTecAdministration.InstallationGUID).Dispose();

            // From now on Init also checks the second password, so a missing or wrong one fails.
            Assert.Equal(Error.Unknown, Login("Admin2026", null));
            Assert.Equal(Error.Unknown, Login("Admin2026", "wrong"));
            Assert.Equal(Error.OK, Login("Admin2026", "Second2026"));
            InstallationManager.GetInstance().GetInstallation(SeeTecAdministration.InstallationGUID).Dispose();
        }

        [Fact]
        public void PasswordRulesRefuseEachFaultWithItsOwnMessage()
        {
            ChangePasswordDialog dialog = new ChangePasswordDialog();
            // Fills both boxes and returns "ok" or CheckInput's message, with current1 and second1
            // as the current passwords.
            Func<string, string, string> check = (pass, repeat) =>
            {
                Ui.Find<TextBox>(dialog, "passTextBox").Text = pass;
                Ui.Find<TextBox>(dialog, "passRepeatTextBox").Text = repeat;
                string message;
                return dialog.CheckInput("current1", "second1", out message) ? "ok" : message;
            };

            Assert.Equal("The password must not be empty.", check("   ", "   "));
            Assert.Equal("The repeated password differs.", check("abc", "abd"));
            // Trailing space is ignored, so "current1 " counts as the current password.
            Assert.Equal("The new password must differ from the current one.", check("current1 ", "current1 "));
            Assert.Equal("ok", check("abc", "abc"));
            dialog.NeedSecurePass = true;
            // Trimmed, " abc1   " has only 4 characters, which is too short once a secure password
            // is required.
            Assert.Equal("A secure password has at least 8 characters.", check(" abc1   ", " abc1   "));
            Assert.Equal("A secure password holds letters and digits.", check("abcdefgh", "abcdefgh"));
            Assert.Equal("ok", check("abcdefg1", "abcdefg1"));

            // With the second password set to second1, its current value, even a secure new main
            // password is refused with the same message.
            Ui.Find<CheckBox>(dialog, "secondPassCheckBox").Checked = true;
            Ui.Find<TextBox>(dialog, "pass2TextBox").Text = "second1";
            Ui.Find<TextBox>(dialog, "pass2RepeatTextBox").Text = "second1";
            Assert.Equal("The new password must differ from the current one.", check("abcdefg1", "abcdefg1"));
            // Pass2 returns the second password as entered.
            Assert.Equal("second1", dialog.Pass2);
        }
    }
}
