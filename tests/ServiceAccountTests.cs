/*
 * Checks how the MDS page handles the account its service runs under, on a freshly copied
 * installation. It covers checking a user name and password against the system, and saving an
 * account, which encrypts the credentials, writes the account to the service file and grants the
 * logon right. It also covers saving with the option unchecked, which sets the service back to
 * LocalSystem.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AdministrationTool.Tests
{
    public class ServiceAccountTests
    {
        /// <summary>
        /// Both paths point into the copied installation: credentials is the encrypted store, and
        /// service is the file holding the MDS service's account.
        /// </summary>
        private readonly string credentials = Path.Combine(Installation.Root, "conf", "NASUserCredentials.xml");
        private readonly string service = Path.Combine(Installation.Root, "services", "VMS_MDS");

        public ServiceAccountTests()
        {
            Installation.Reset();
        }

        [Fact]
        public void CheckUserRefusesAWrongPasswordOrAnUnknownUser()
        {
            MultimediaDatabasePage page = Ui.Host(new MultimediaDatabasePage());
            page.userPasswordCheckBox.Checked = true;
            page.passwordTextBox.Text = "wrong";
            // The same error is shown for an existing user with a wrong password and for an
            // unknown user.
            foreach (string user in new[] { "root", "nosuchuser" })
            {
                page.userTextBox.Text = user;
                Assert.Equal(new[] { "Error: The user does not exist, or the password is wrong." }, Ui.Answer(() => page.checkUserButton.PerformClick(), f => DialogResult.OK));
            }
        }

        [Fact]
        public void SavingAnAccountStoresItEncryptedGrantsTheRightAndSetsTheService()
        {
            // Spaces, quotes and backslashes check that the password reaches the service file and
            // the store unchanged.
            const string password = "pa ss \"quoted\" back\\slash\\";
            SeeTecAdministration form = Ui.OpenMainForm();
            Ui.OpenTab(form, "mds");
            MultimediaDatabasePage page = Ui.Field<MultimediaDatabasePage>(form, "mdsPage");
            page.userPasswordCheckBox.Checked = true;
            page.userTextBox.Text = "nobody";
            page.passwordTextBox.Text = password;

            Ui.Save(form);

            Assert.DoesNotContain("quoted", File.ReadAllText(credentials));
            Assert.Equal(password, UserCredentials.Load().NASPassPlain);
            // The service file holds the account as .\ followed by the user name, with the
            // password on its own line.
            Assert.Equal(new[] { ".\\nobody", password }, File.ReadAllLines(service));
            Assert.Contains("Successfully set user and password for MDB.", File.ReadAllText(Path.Combine(Installation.Root, "log", "AdminTool.log")));
            // After a second save with a changed password, AccountRights.txt still has one line,
            // so the right is not added a second time.
            page.passwordTextBox.Text = "changed";
            Ui.Save(form);
            Assert.Equal(new[] { "nobody SeServiceLogonRight" }, File.ReadAllLines(Path.Combine(Installation.Root, "conf", "AccountRights.txt")));

            // Unchecking the option and saving deletes the credentials file and sets the service
            // back to LocalSystem.
            page.userPasswordCheckBox.Checked = false;
            Ui.Save(form);

            Assert.False(File.Exists(credentials));
            Assert.Equal(new[] { "LocalSystem" }, File.ReadAllLines(service));
            form.Dispose();
        }
    }
}
