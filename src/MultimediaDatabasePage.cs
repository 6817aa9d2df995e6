/*
 * Lets the user edit a list of storage zones, each a path plus a maximum size in bytes where -1
 * means unlimited, together with an optional user and password whose Windows account can be tested
 * through the Win32 LogonUser call. The container loads zones with SetZones, which copies them
 * into the public Zones list. The add, edit and remove buttons then change that list, redraw the
 * list view through UpdateZoneGroupBox and raise OnMultimediaDatabasePageChangedHandler with the
 * state of the user-password check box. Before a zone is accepted, its size is checked against
 * free space on the fixed drive that holds its path. List rows are tied to zones only by their
 * path text.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using AdministrationTool.Configuration;
using System.IO;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace AdministrationTool
{
    public partial class MultimediaDatabasePage : UserControl
    {
        #region Win32 API declarations

        /// <summary>
        /// Values passed as the logon type to LogonUser, using the numbering of the Win32 logon
        /// type constants. Only the interactive type is used below.
        /// </summary>
        public enum LogonType : int
        {
            LOGON32_LOGON_INTERACTIVE       = 2,
            LOGON32_LOGON_NETWORK           = 3,
            LOGON32_LOGON_BATCH             = 4,
            LOGON32_LOGON_SERVICE           = 5,
            LOGON32_LOGON_UNLOCK            = 7,
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            LOGON32_LOGON_NEW_CREDENTIALS   = 9,
        }

        /// <summary>
        /// Returns nonzero on success and writes a token handle into token. The caller must release
        /// that handle with CloseHandle.
        /// </summary>
        [ DllImport( "advapi32.dll" ) ]
        static extern int LogonUser( string username, string domain, string password, LogonType logonType, int logonProvider, ref IntPtr token );

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool CloseHandle(IntPtr hobject);

        #endregion

        #region Events

        /// <summary>
        /// Signature of the change notification. The argument is the checked state of
        /// userPasswordCheckBox at the moment of the change, not the new zone list.
        /// </summary>
        public delegate void MultimediaDatabasePageChanged(bool userCredentials);

        /// <summary>
        /// Backing delegate for the event below. Handlers read Zones or the text boxes themselves,
        /// because the notification carries only a flag.
        /// </summary>
        private MultimediaDatabasePageChanged myOnMultimediaDatabasePageChangedHandler;
        public event MultimediaDatabasePageChanged OnMultimediaDatabasePageChangedHandler
        {
            // Adding and removing handlers both lock on the control itself, so a handler can be
            // added or removed while another thread does the same.
            add { lock (this) { myOnMultimediaDatabasePageChangedHandler += value; } }
            remove { lock (this) { myOnMultimediaDatabasePageChangedHandler -= value; } }
        }

        #endregion

        #region Zones

        /// <summary>
        /// Zones owned by this page and changed in place by the button handlers. The list view
        /// mirrors it after each UpdateZoneGroupBox call, and the container reads it back when
        /// saving.
        /// </summary>
        public List<Zone> Zones = new List<Zone>();
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls first, because the text assignments below need the designer-created
        /// labels and buttons to exist.
        /// </summary>
        public MultimediaDatabasePage()
        {
            this.InitializeComponent();
            editZoneButton.Text = SeeTec.TextResources.Resource1.Edit_Zone;
            userLabel.Text = SeeTec.TextResources.Resource1.UserWithColon;
            passwordLabel.Text = SeeTec.TextResources.Resource1.PasswordWithColon;
            // Edit and remove stay disabled until a row is selected, since both handlers read the
            // first selected row.
            editZoneButton.Enabled = false;
            removeZoneButton.Enabled = false;
        }
        #endregion

        #region Methods (public)


        /// <summary>
        /// Set the Zone List from previous configuration
        /// </summary>
        public void SetZones(List<Zone> zones)
        {
            // Make local copy
            Zones.Clear();
            foreach (Zone zone in zones)
            {
                // Each zone is copied field by field, so later edits on this page never change the
                // caller's Zone objects.
                Zone copy = new Zone();

                copy.MaxSize = zone.MaxSize;
                copy.Path = zone.Path;
                copy.Type = zone.Type;

                Zones.Add(copy);
            }

            // Old rows are cleared before the list is rebuilt, so calling this twice does not show
            // every zone twice.
            zoneListView.Items.Clear();

            editZoneButton.Enabled = false;
            removeZoneButton.Enabled = false;

            foreach (Zone zone in Zones)
            {
                // The size column shows whole gigabytes or the unlimited text. It is built the
                // same way as in UpdateZoneGroupBox.
                string sizeStr = string.Empty;
                if (zone.MaxSize == -1)
                {
                    sizeStr = SeeTec.TextResources.Resource1.Unlimited;
                }
                else
                {
                    // Bytes are divided three times by 1024 with integer division, so the value is
                    // truncated. For example, 5368709120 shows as 5, and 1.5 GB (1610612736) shows
                    // as 1.
                    sizeStr = (((zone.MaxSize / 1024) / 1024) / 1024).ToString();
                }

                zoneListView.Items.Add(new ListViewItem(new string[] { zone.Path, sizeStr }));
            }

            // A single zone can never be removed, so the remove button stays disabled when only
            // one zone is loaded.
            if (zones.Count == 1)
            {
                removeZoneButton.Enabled = false;
            }
        }

        /// <summary>
        /// Fill the zone group box with zone list zones
        /// </summary>
        private void UpdateZoneGroupBox()
        {
            // Rebuilds every row from Zones after any change. Selection is lost, so edit and
            // remove are disabled until the user selects a row again.
            zoneListView.Items.Clear();

            editZoneButton.Enabled = false;
            removeZoneButton.Enabled = false;

            foreach (Zone zone in Zones)
            {
                string sizeStr = string.Empty;
                if (zone.MaxSize == -1)
                {
                    sizeStr = SeeTec.TextResources.Resource1.Unlimited;
                }
                else
                {
                    sizeStr = (((zone.MaxSize / 1024) / 1024) / 1024).ToString();
                }

                zoneListView.Items.Add(new ListViewItem(new string[] { zone.Path, sizeStr }));
            }

            if (Zones.Count == 0)
            {
                zoneListView.Items.Clear();
            }
        }

        /// <summary>
        /// Check avalable space on Disk(s)
        /// </summary>
        private bool CheckZoneSizes(Zone zoneToBeAdded)
        {
            // Starts as true, so the zone is accepted when no ready fixed drive matches its path,
            // for example a network path.
            bool result = true;

            try
            {
                DirectoryInfo rootIn = null;

                // A path beginning with ../data is measured against the installation directory
                // rather than resolved relative to the working directory.
                if (zoneToBeAdded.Path.StartsWith("../data"))
                {
                    // use installation directory because than we are in the Dongle
                    rootIn = new DirectoryInfo(Path.GetFullPath(SeeTec.Base.EnvironmentUtils.GetInstallationDirectory()));
                }
                else
                {
                    // use given path, maybe path is empty => catch exception
                    rootIn = new DirectoryInfo(Path.GetFullPath(zoneToBeAdded.Path));
                }

                // Path.GetFullPath throws on an empty or invalid path. That lands in the catch
                // below, which warns the user and keeps result as true.
                if (rootIn != null)
                {
                    // Get all Disks
                    DriveInfo[] drives = DriveInfo.GetDrives();

                    // Find the right disk
                    foreach (DriveInfo drive in drives)
                    {
                        // Check if it's the right drive and if it's ready
                        if (rootIn.FullName.ToLower().StartsWith(drive.Name.ToLower()) && drive.IsReady && (drive.DriveType == DriveType.Fixed))
                        {
                            // Check if space is enough
                            if (drive.AvailableFreeSpace >= zoneToBeAdded.MaxSize)
                            {
                                // The first drive whose root name prefixes the full path, compared
                                // without case, decides the result. An unlimited zone (-1) always
                                // passes because free space is never below -1.
                                break;
                            }
                            else
                            {
                                // Not enough space on changed zone
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // If the check fails with an exception, the user is told to check the size by
                // hand, and the zone is still accepted.
                MessageBox.Show( SeeTec.TextResources.Resource1.Zone_Dialog_Warning_Check_Size_Manually, SeeTec.TextResources.Resource1.Common_Caption_Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return result;
        }

        /// <summary>
        /// Decides whether an edited zone fits on its drive. It also sets imageLost when the edit
        /// may discard recordings, either because the path changed or because the new cap is not
        /// above the data already stored.
        /// </summary>
        private bool CheckZoneSizeOfExistingZone(Zone zoneToBeAdded, Zone zoneToBeChanged, out bool imageLost)
        {
            bool result = true;
            imageLost = false;

            // The stored data is measured only when the path is unchanged. Paths are compared by
            // exact string equality, so a change in case alone counts as a new path.
            if (zoneToBeAdded.Path.Equals(zoneToBeChanged.Path))
            {
                // Created before the try block, so the catch can close the dialog if measuring
                // fails partway.
                WaitDialog dialog = new WaitDialog();

                try
                {
                    DirectoryInfo rootIn = null;

                    bool installationDirZone = false;

                    // For a ../data zone, the drive is found through the installation directory,
                    // and the files are summed from a fixed data subfolder beneath it.
                    if (zoneToBeAdded.Path.StartsWith("../data"))
                    {
                        // use installation directory because than we are in the Dongle
                        rootIn = new DirectoryInfo(Path.GetFullPath(SeeTec.Base.EnvironmentUtils.GetInstallationDirectory()));
                        installationDirZone = true;
                    }
                    else
                    {
                        // use given path, maybe path is empty => catch exception
                        rootIn = new DirectoryInfo(Path.GetFullPath(zoneToBeAdded.Path));
                    }

                    if (rootIn != null)
                    {
                        // A directory that does not exist yet leaves result true and imageLost
                        // false, so the edit is applied without a warning.
                        if (rootIn.Exists)
                        {
                            dialog.StartPosition = FormStartPosition.CenterParent;
                            // The dialog is shown modeless, so the loop below must pump messages
                            // with Application.DoEvents for it to repaint.
                            dialog.Show(this);

                            // calculate dir size
                            string[] allFiles = null;
                            if (installationDirZone)
                            {
                                allFiles = Directory.GetFiles(SeeTec.Base.FileUtils.CombinePath(SeeTec.Base.EnvironmentUtils.GetInstallationDirectory() , "re\\md\\mds\\data") , @"*.*", SearchOption.AllDirectories);
                            }
                            else
                            {
                                // Lists every file in all subfolders. Unreadable folders or
                                // missing paths throw and end in the catch warning.
                                allFiles = Directory.GetFiles(zoneToBeChanged.Path, @"*.*", SearchOption.AllDirectories);
                            }
                            long DirSize = 0;

                            // DirSize is the total byte length of all files, which is the space
                            // the zone already uses.
                            foreach (string s in allFiles)
                            {
                                //handle event
                                Application.DoEvents();

                                //get file info
                                FileInfo fi = new FileInfo(s);
                                if (fi != null)
                                {
                                    DirSize = DirSize + fi.Length;
                                }
                            }

                            // give info dialog time to react
                            for (int t = 0; t < 1250; t++)
                            {
                                // 1250 pauses of 2 ms keep the wait dialog on screen for at least
                                // about 2.5 seconds, even when summing was instant.
                                System.Threading.Thread.Sleep(2);
                                Application.DoEvents();
                            }

                            // The dialog is closed before the drive checks, so message boxes shown
                            // later are not hidden behind it.
                            dialog.Hide();
                            dialog.Close();

                            // Get all Disks
                            DriveInfo[] drives = DriveInfo.GetDrives();

                            // Find the right disk
                            foreach (DriveInfo drive in drives)
                            {
                                // Check if it's the right drive
                                if (rootIn.FullName.ToLower().StartsWith(drive.Name.ToLower()))
                                {
                                    // Check if it's ready
                                    if (drive.IsReady && (drive.DriveType == DriveType.Fixed))
                                    {
                                        // Growing a zone only needs free space for the part not
                                        // yet used. For example, 40 GB on disk and a new cap of
                                        // 100 GB needs 60 GB free. Unlimited (-1) is larger than
                                        // any size.
                                        if (zoneToBeAdded.MaxSize == -1 || (zoneToBeChanged.MaxSize != -1 && zoneToBeAdded.MaxSize > zoneToBeChanged.MaxSize))
                                        {
                                            // Check if space is enough for changed zone maxsize
                                            if (drive.AvailableFreeSpace >= (zoneToBeAdded.MaxSize - DirSize))
                                            {
                                                // With an unlimited new size, MaxSize - DirSize is
                                                // negative, so any drive passes.
                                                break;
                                            }
                                            else
                                            {
                                                // Not enough space on changed zone
                                                result = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Check if zone maxsize is smaller than current size
                                            if (zoneToBeAdded.MaxSize > DirSize)
                                            {
                                                // Check if space is enough for changed zone maxsize
                                                if (drive.AvailableFreeSpace >= (zoneToBeAdded.MaxSize - DirSize))
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    // Not enough space on changed zone
                                                    result = false;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // The new cap is not above the data already stored,
                                                // for example a 50 GB cap over 120 GB of recordings.
                                                // The edit is allowed, but the caller warns that
                                                // recordings may be lost.
                                                imageLost = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // always return true
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Closes the wait dialog that may still be open, and then shows the same
                    // manual-check warning. result stays true.
                    dialog.Close();
                    MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Warning_Check_Size_Manually, SeeTec.TextResources.Resource1.Common_Caption_Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // A new path is checked like a brand new zone.
                result = CheckZoneSizes(zoneToBeAdded);
                // Always set for a new path, so the caller asks for confirmation whenever a zone
                // moves.
                imageLost = true;
            }

            return result;
        }

        /// <summary>
        /// Add a new Zone
        /// </summary>
        private void AddZoneButton_Click(object sender, EventArgs e)
        {
            // Opens an empty dialog for a new zone. On failure the handler calls itself again,
            // which opens a fresh empty dialog.
            AddZoneDialog zoneDialog = new AddZoneDialog();
            zoneDialog.StartPosition = FormStartPosition.CenterParent;
            zoneDialog.Text = SeeTec.TextResources.Resource1.Add_Zone;

            zoneDialog.ShowDialog();

            // Ok is the dialog's own flag. Closing the dialog any other way leaves Zones
            // unchanged.
            if (zoneDialog.Ok)
            {
                // Make path check
                bool alreadyExists = false;

                foreach (Zone zn in Zones)
                {
                    // Duplicate paths are found by exact, case-sensitive string equality, the same
                    // rule the row-to-zone lookup relies on.
                    if (zn.Path.Equals(zoneDialog.pathTextBox.Text))
                    {
                        alreadyExists = true;
                        break;
                    }
                }

                if (!alreadyExists)
                {
                    Zone z = new Zone();
                    z.Path = zoneDialog.pathTextBox.Text;

                    if (zoneDialog.sizeUnlimitedCheckBox.Checked)
                    {
                        // An unlimited zone is stored as -1, the value the display and size checks
                        // treat specially.
                        z.MaxSize = -1;
                    }
                    else
                    {
                        // The text box holds whole gigabytes, converted to bytes: 5 becomes 5 ×
                        // 1024³ = 5368709120. The dialog closes with OK only on a whole number.
                        z.MaxSize = (Convert.ToInt64(zoneDialog.sizeTextBox.Text) * 1024 * 1024) * 1024;
                    }

                    // Only zones that pass the free-space check are added, typed as standard, and
                    // reported to the container.
                    if (CheckZoneSizes(z))
                    {
                        //Zone size ok
                        z.Type = "standard";

                        Zones.Add(z);

                        UpdateZoneGroupBox();

                        if (myOnMultimediaDatabasePageChangedHandler != null)
                        {
                            // inform container
                            myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                        }
                    }
                    else
                    {
                        // not enoug space left
                        MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Disc_Space, SeeTec.TextResources.Resource1.Common_Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // The user is sent back to the add dialog after the error. The recursive
                        // call runs to completion, and its dialog is disposed, before this one is
                        // disposed.
                        AddZoneButton_Click(null, null);
                    }
                }
                else
                {
                    DialogResult result = MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Warning_Already_Exists, SeeTec.TextResources.Resource1.Common_Caption_Warn, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (result == DialogResult.OK)
                    {
                        // With OK the user retries with a fresh dialog. With Cancel the add is
                        // dropped.
                        AddZoneButton_Click(null, null);
                    }
                }
            }

            // Set Remove Button visible
            if (Zones.Count > 2 && zoneListView.SelectedItems.Count > 0)
            {
                // The remove button is enabled only with more than two zones and a selected row.
                // Otherwise it waits for ZoneListView_SelectedIndexChanged.
                removeZoneButton.Enabled = true;
            }

            // The dialog is disposed on every path, including after a recursive retry.
            zoneDialog.Dispose();
            zoneDialog = null;
        }

        /// <summary>
        /// Edit a zone
        /// </summary>
        private void EditZoneButton_Click(object sender, EventArgs e)
        {
            // The zone to edit is found by comparing each zone's path with the text of the first
            // selected row.
            Zone zoneToBeChanged = null;

            foreach (Zone zn in Zones)
            {
                // Rows are matched to zones by path text. Paths are unique because adding and
                // editing reject an exact duplicate. The edit button is enabled only while a row is
                // selected.
                if (zn.Path.Equals(zoneListView.SelectedItems[0].Text))
                {
                    zoneToBeChanged = zn;
                    break;
                }
            }

            // Stays null when no zone matches the row text. In that case the handler does nothing.
            if (zoneToBeChanged != null)
            {
                AddZoneDialog zoneDialog = new AddZoneDialog();

                zoneDialog.StartPosition = FormStartPosition.CenterParent;
                zoneDialog.pathTextBox.Text = zoneToBeChanged.Path;
                zoneDialog.Text = SeeTec.TextResources.Resource1.Edit_Zone;

                // The dialog is prefilled from the zone, showing the size in truncated whole
                // gigabytes, so just confirming it rounds a size such as 1.5 GB down to 1 GB.
                if (zoneToBeChanged.MaxSize == -1)
                {
                    zoneDialog.sizeUnlimitedCheckBox.Checked = true;
                }
                else
                {
                    zoneDialog.sizeTextBox.Text = (((zoneToBeChanged.MaxSize / 1024) / 1024) / 1024).ToString();
                }

                zoneDialog.ShowDialog();

                if (zoneDialog.Ok)
                {
                    Zone z = new Zone();
                    z.Path = zoneDialog.pathTextBox.Text;
                    
                    if (zoneDialog.sizeUnlimitedCheckBox.Checked)
                    {
                        z.MaxSize = -1;
                    }
                    else
                    {
                        z.MaxSize = (Convert.ToInt64(zoneDialog.sizeTextBox.Text) * 1024 * 1024) * 1024;
                    }
                    z.Type = "standard";

                    bool imgLost = false;

                    // The path of another zone is refused, as when adding.
                    if (!z.Path.Equals(zoneToBeChanged.Path) && Zones.Exists(zn => zn.Path.Equals(z.Path)))
                    {
                        // After the duplicate warning, OK reopens the edit on the still-selected
                        // row, and Cancel leaves the zones unchanged.
                        if (MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Warning_Already_Exists, SeeTec.TextResources.Resource1.Common_Caption_Warn, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            EditZoneButton_Click(null, null);
                        }
                    }
                    else if (CheckZoneSizeOfExistingZone(z, zoneToBeChanged, out imgLost))
                    {
                        // A path change or a cap at or below the stored data needs a Yes from the
                        // user. With No, Zones stays as it was.
                        if (imgLost)
                        {
                            DialogResult result = MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Warning_Lost_Of_Recording, SeeTec.TextResources.Resource1.Common_Caption_Warn, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                            if (result == DialogResult.Yes)
                            {
                                // The changed zone is replaced by removing it and adding a new
                                // object, so it moves to the end of Zones and of the list view.
                                Zones.Remove(zoneToBeChanged);
                                Zones.Add(z);
                                UpdateZoneGroupBox();

                                if (myOnMultimediaDatabasePageChangedHandler != null)
                                {
                                    // inform container
                                    myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                                }
                            }
                        }
                        else
                        {

                            // Same replacement without confirmation, used when the new cap grows
                            // beyond the data already stored.
                            Zones.Remove(zoneToBeChanged);
                            Zones.Add(z);
                            UpdateZoneGroupBox();

                            if (myOnMultimediaDatabasePageChangedHandler != null)
                            {
                                // inform container
                                myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                            }
                        }
                    }
                    else
                    {
                        // not enough space left
                        MessageBox.Show(SeeTec.TextResources.Resource1.Zone_Dialog_Disc_Space, SeeTec.TextResources.Resource1.Common_Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // On too little space the edit dialog reopens for the selected row, which
                        // still holds the old values.
                        EditZoneButton_Click(null, null);
                    }
                }

                zoneDialog.Dispose();
                zoneDialog = null;
            }
        }

        /// <summary>
        /// After confirmation, removes the zone whose path matches the first selected row, then
        /// redraws the list and notifies the container.
        /// </summary>
        private void RemoveZoneButton_Click(object sender, EventArgs e)
        {
            // The question is shown first, so the zone is looked up only after the user answers
            // Yes.
            DialogResult result = MessageBox.Show( SeeTec.TextResources.Resource1.Delete_Zone, SeeTec.TextResources.Resource1.Common_Caption_Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                Zone zoneToBeDeleted = null;

                foreach (Zone zn in Zones)
                {
                    if (zn.Path.Equals(zoneListView.SelectedItems[0].Text))
                    {
                        zoneToBeDeleted = zn;
                        break;
                    }
                }

                Zones.Remove(zoneToBeDeleted);
                UpdateZoneGroupBox();

                if (myOnMultimediaDatabasePageChangedHandler != null)
                {
                    // inform container
                    myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                }
            }

            // When one zone is left, the remove button is disabled, so the last zone cannot be
            // removed.
            if (Zones.Count == 1)
            {
                removeZoneButton.Enabled = false;
            }
        }

        /// <summary>
        /// Turns the user, password and check controls on or off to follow the check box, and tells
        /// the container either way.
        /// </summary>
        private void UserPasswordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (userPasswordCheckBox.Checked)
            {
                userTextBox.Enabled = true;
                passwordTextBox.Enabled = true;

                checkUserButton.Enabled = true;

                if (myOnMultimediaDatabasePageChangedHandler != null)
                {
                    // inform container
                    myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                }
            }
            else
            {
                // When unchecking, the container is notified before the text boxes are disabled,
                // while they still hold their values.
                if (myOnMultimediaDatabasePageChangedHandler != null)
                {
                    // inform container
                    myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
                }

                userTextBox.Enabled = false;
                passwordTextBox.Enabled = false;

                checkUserButton.Enabled = false;
            }
        }


        /// <summary>
        /// Wired to both the user and password text boxes, so any keystroke in either marks the
        /// page as changed.
        /// </summary>
        private void UserTextBox_TextChanged(object sender, EventArgs e)
        {
            if (myOnMultimediaDatabasePageChangedHandler != null)
            {
                // inform container
                myOnMultimediaDatabasePageChangedHandler(userPasswordCheckBox.Checked);
            }
        }

        /// <summary>
        /// Tries an interactive Windows logon with the entered name and password, and reports
        /// whether it worked in a message box.
        /// </summary>
        private void CheckUserButton_Click(object sender, EventArgs e)
        {
            try
            {
                IntPtr userToken = IntPtr.Zero;
                string userToCheck = string.Empty;
                string domainToCheckFor = string.Empty;

                // An empty user box leaves both user and domain empty, and the logon attempt is
                // still made.
                if (!String.IsNullOrEmpty(userTextBox.Text))
                {
                    if (userTextBox.Text.Contains("\\"))
                    {
                        string[] fullName = userTextBox.Text.Split('\\');

                        // With more than one backslash the split has more than two parts, so user
                        // and domain stay empty.
                        if (fullName.Length == 2)
                        {
                            userToCheck = fullName[1];
                            domainToCheckFor = fullName[0];
                        }
                    }
                    else
                    {
                        // A name without a backslash is sent with an empty domain string.
                        userToCheck = userTextBox.Text;
                        domainToCheckFor = "";
                    }
                }

                // Logon provider 0 selects the system default provider. The token stays
                // IntPtr.Zero unless the logon works.
                LogonUser(userToCheck, domainToCheckFor, passwordTextBox.Text, LogonType.LOGON32_LOGON_INTERACTIVE, 0, ref userToken);

                // A nonzero token is taken as a working account.
                if (userToken.ToInt32() != 0)
                {
                    WindowsIdentity ident = new WindowsIdentity(userToken);
                    WindowsPrincipal princ = new WindowsPrincipal(ident);

                    princ.IsInRole(WindowsBuiltInRole.Administrator);
                    MessageBox.Show( SeeTec.TextResources.Resource1.User_Exists, SeeTec.TextResources.Resource1.Common_Caption_Info, MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show( SeeTec.TextResources.Resource1.User_Not_Exists, SeeTec.TextResources.Resource1.Common_Caption_Error, MessageBoxButtons.OK);
                }

                // The token handle is closed after the message box, whether or not the logon
                // worked.
                CloseHandle( userToken );
            }
            catch (Exception)
            {
                //error => do nothing
            }
        }

        /// <summary>
        /// Keeps the edit and remove buttons in step with the selection, since both handlers index
        /// SelectedItems[0].
        /// </summary>
        private void ZoneListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (zoneListView.SelectedItems.Count > 0)
            {
                editZoneButton.Enabled = true;

                // Remove is offered only while more than one zone exists, which keeps at least one
                // zone in the list.
                if (Zones.Count > 1)
                {
                    removeZoneButton.Enabled = true;
                }
            }
            else
            {
                editZoneButton.Enabled = false;
                removeZoneButton.Enabled = false;
            }
        }

        #endregion
    }
}
