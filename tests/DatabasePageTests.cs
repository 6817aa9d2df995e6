/*
 * Tests the backup and restore buttons of the database page on the opened main form, each from a
 * freshly reset installation. PickFile answers the file dialogs and fixed results answer the later
 * prompts. Each test checks the last message shown and the data file under database/VMSDB. For a
 * failed restore it also checks the log.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdministratonTool;
using Xunit;

namespace AdministrationTool.Tests
{
    public class DatabasePageTests
    {
        public DatabasePageTests()
        {
            Installation.Reset();
        }

        /// <summary>
        /// Types the file name into the file dialog and presses its OK button.
        /// </summary>
        private static System.Func<Form, DialogResult> PickFile(string path)
        {
            return f =>
            {
                // The exact type ComboBox leaves out derived combo boxes, and DropDown style
                // leaves out list-only ones, so this finds the editable file-name box.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)f.AcceptButton).PerformClick();
                return DialogResult.None;
            };
        }

        [Fact]
        public void BackupThenRestoreBringsTheDatabaseBack()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            Ui.OpenTab(form, "db");
            MaxDbSetupPage page = Ui.Field<MaxDbSetupPage>(form, "maxDBPage");
            // Enabled by hand because PerformClick raises no click on a disabled button.
            page.backupDBButton.Enabled = true;
            string data = Path.Combine(Installation.Root, "database", "VMSDB", "data.txt");
            string backup = Path.Combine(Installation.Root, "backup.tar");

            var seen = Ui.Answer(() => page.backupDBButton.PerformClick(), PickFile(backup), f => DialogResult.OK);
            Assert.Equal("Information: The database operation succeeded.", seen.Last());
            Assert.True(File.Exists(backup));

            string saved = File.ReadAllText(data);
            // Overwriting the data file means only a real restore can bring the saved text back.
            File.WriteAllText(data, "changed");
            // Restore takes three answers in turn: the backup file, Yes to the confirmation and OK
            // to the result message.
            seen = Ui.Answer(() => page.restoreButton.PerformClick(), PickFile(backup), f => DialogResult.Yes, f => DialogResult.OK);

            Assert.Equal("Information: The database operation succeeded.", seen.Last());
            Assert.Equal(saved, File.ReadAllText(data));
            // A successful restore must mark the configuration as changed.
            Assert.True(Ui.Field<bool>(form, "ConfigurationChanged"));
            form.Dispose();
        }

        [Fact]
        public void ARestoreFromAFileThatIsNoBackupFailsLogsWhyAndKeepsTheDatabase()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            Ui.OpenTab(form, "db");
            MaxDbSetupPage page = Ui.Field<MaxDbSetupPage>(form, "maxDBPage");
            string data = Path.Combine(Installation.Root, "database", "VMSDB", "data.txt");
            string saved = File.ReadAllText(data);

            // The data file itself is offered as the backup. The log must then hold exit code 1
            // and the complaint naming that path, and the data must stay untouched.
            var seen = Ui.Answer(() => page.restoreButton.PerformClick(), PickFile(data), f => DialogResult.Yes, f => DialogResult.OK);

            Assert.Equal("Error: The database operation failed. The log file tells more.", seen.Last());
            Assert.Contains("exited with 1. dbmcli: '" + data + "' is not a backup", File.ReadAllText(Path.Combine(Installation.Root, "log", "AdminTool.log")));
            Assert.Equal(saved, File.ReadAllText(data));
            form.Dispose();
        }
    }
}
