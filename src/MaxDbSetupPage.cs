/*
 * Offers three database actions, each running the command-line tool without a window against the
 * database named in the shared configuration, and reports the outcome in a message box. Backup
 * asks for a target file, restore asks for a source file and then a confirmation, and reload needs
 * no file. Only a successful restore or reload raises OnMaxDbSetupPageChangedHandler.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AdministrationTool;
using SeeTec.Base;
using SeeTec.TextResources;

namespace AdministratonTool
{
    /// <summary>
    /// Page of the database: backup, restore and reload of the system tables, each run through
    /// the database's command-line tool dbmcli.
    /// </summary>
    public class MaxDbSetupPage : UserControl
    {
        static private Logger Log = LoggerFactory.GetLogger(typeof(MaxDbSetupPage));
        private GroupBox dbGroupBox;
        public Button backupDBButton;
        public Button restoreButton;
        public Button reloadButton;
        public Label labelCSSWarning;

        public delegate void MaxDbSetupPageChanged();
        public event MaxDbSetupPageChanged OnMaxDbSetupPageChangedHandler;

        public MaxDbSetupPage()
        {
            InitializeComponent();
            dbGroupBox.Text = Resource1.MaxDB;
            backupDBButton.Text = Resource1.MaxDB_Backup;
            restoreButton.Text = Resource1.MaxDB_Restore;
            reloadButton.Text = Resource1.MaxDB_Reload;
            labelCSSWarning.Text = Resource1.MaxDB_CSS_Warning;
        }

        #region Events

        private void BackupDBButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // A backup leaves the database unchanged, so success is shown without raising
                    // the change event.
                    ShowResult(RunDbmcli("backup_start", dialog.FileName), false);
                }
            }
        }

        private void RestoreButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The confirmation appears only after a file was chosen, because && stops at a
                // cancelled file dialog.
                if (dialog.ShowDialog() == DialogResult.OK &&
                    MessageBox.Show(Resource1.MaxDB_Restore_Question, Resource1.Common_Caption_Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ShowResult(RunDbmcli("recover_start", dialog.FileName), true);
                }
            }
        }

        private void ReloadButton_Click(object sender, EventArgs e)
        {
            ShowResult(RunDbmcli("load_systab", null), true);
        }

        #endregion Events

        /// <summary>
        /// Runs dbmcli from PATH, without a shell, on the installation's database; true when it
        /// exits with 0. Its exit code and error output go into the log.
        /// </summary>
        private bool RunDbmcli(string command, string file)
        {
            // Arguments are -d, the quoted database name and the command, then the quoted file
            // when one is given.
            string arguments = string.Format("-d {0} {1}", SeeTecAdministration.QuoteArgument(SeeTecAdministration.Conf.Database.Name), command);
            if (file != null)
            {
                arguments += " " + SeeTecAdministration.QuoteArgument(file);
            }
            try
            {
                using (Process p = new Process())
                {
                    // Without the shell, FileName is resolved as an executable and standard error
                    // can be redirected.
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.FileName = "dbmcli";
                    p.StartInfo.Arguments = arguments;
                    p.StartInfo.RedirectStandardError = true;
                    p.Start();
                    // Standard error is read to the end before WaitForExit, so a full pipe cannot
                    // stall the child while this thread waits for it to exit.
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    Log.Info("RunDbmcli", string.Format(" dbmcli {0} exited with {1}. {2}", arguments, p.ExitCode, error.Trim()));
                    return p.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                // Failures to start, such as the tool not being on PATH, land here and count as a
                // failed run.
                Log.Error("RunDbmcli", string.Format(" Can't run dbmcli {0}. {1}", arguments, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// A successful change of the database is reported to the host form.
        /// </summary>
        private void ShowResult(bool success, bool changesDatabase)
        {
            // A failure shows an error and stops, so the change event never fires for it.
            if (!success)
            {
                MessageBox.Show(Resource1.MaxDB_Failed, Resource1.Common_Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(Resource1.MaxDB_Success, Resource1.Common_Caption_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (changesDatabase && OnMaxDbSetupPageChangedHandler != null)
            {
                OnMaxDbSetupPageChangedHandler();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// The warning label starts hidden below the three stacked buttons; it is public, as are
        /// the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            dbGroupBox = new GroupBox();
            backupDBButton = new Button();
            restoreButton = new Button();
            reloadButton = new Button();
            labelCSSWarning = new Label();
            dbGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbGroupBox
            // 
            dbGroupBox.Controls.Add(backupDBButton);
            dbGroupBox.Controls.Add(restoreButton);
            dbGroupBox.Controls.Add(reloadButton);
            dbGroupBox.Controls.Add(labelCSSWarning);
            dbGroupBox.ForeColor = Color.Silver;
            dbGroupBox.Location = new Point(10, 10);
            dbGroupBox.Name = "dbGroupBox";
            dbGroupBox.Size = new Size(560, 170);
            dbGroupBox.TabStop = false;
            // 
            // backupDBButton
            // 
            backupDBButton.Location = new Point(15, 25);
            backupDBButton.Name = "backupDBButton";
            backupDBButton.Size = new Size(200, 28);
            backupDBButton.Click += new EventHandler(this.BackupDBButton_Click);
            // 
            // restoreButton
            // 
            restoreButton.Location = new Point(15, 60);
            restoreButton.Name = "restoreButton";
            restoreButton.Size = new Size(200, 28);
            restoreButton.Click += new EventHandler(this.RestoreButton_Click);
            // 
            // reloadButton
            // 
            reloadButton.Location = new Point(15, 95);
            reloadButton.Name = "reloadButton";
            reloadButton.Size = new Size(200, 28);
            reloadButton.Click += new EventHandler(this.ReloadButton_Click);
            // 
            // labelCSSWarning
            // 
            labelCSSWarning.ForeColor = Color.FromArgb(237, 128, 43);
            labelCSSWarning.Location = new Point(15, 132);
            labelCSSWarning.Name = "labelCSSWarning";
            labelCSSWarning.Size = new Size(530, 30);
            labelCSSWarning.Visible = false;
            // 
            // MaxDbSetupPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(75, 78, 85);
            this.Controls.Add(dbGroupBox);
            this.ForeColor = Color.Silver;
            this.Name = "MaxDbSetupPage";
            this.Size = new Size(600, 400);
            dbGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
