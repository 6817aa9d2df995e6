/*
 * Runs the administration window. A tree lists the configuration areas found at start-up, under
 * the keys general, db, mds, opc and css, and clicking a node opens that area's page as a tab.
 * Each page's change event appends "*" to its tab title, sets ConfigurationChanged and enables
 * Save. Saving from Save, Save All, the tab menu or form closing goes through
 * CloseToolStripMenuItem_Click, which writes the selected tab's fields into the shared static Conf
 * or reloads them from it. Static helpers also log in to a local installation and run a password
 * change dialog. The constructor sets the culture before InitializeComponent and runs Conf.Init
 * before the pages are built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AdministrationTool.Configuration;
using AdministrationTool.Properties;
using SeeTec.Base;
using SeeTec.BusinessLogic;
using SeeTec.BusinessLogic.HeavyweightEntities;
using SeeTec.ImageResources;
using SeeTec.TextResources;
using AdministratonTool;


namespace AdministrationTool
{
    /// <summary>
    /// The form keeps no configuration values of its own. Values live in the static Conf, are
    /// copied into page controls when the pages are built, and are copied back out when a tab is
    /// saved.
    /// </summary>
    public class SeeTecAdministration : Form
    {
        #region Members
        /// <summary>
        /// One logger shared by all instances. Its file target is set later by InitLogger, which
        /// the constructor calls before it first logs.
        /// </summary>
        static private Logger Log = LoggerFactory.GetLogger(typeof(SeeTecAdministration));        
        /// <summary>
        /// Each tab and page pair stays null until GenerateTreeViewNodesAndTabPages builds it, and
        /// only areas available in Conf get one. A TabPage object is kept after its tab is closed,
        /// so reopening it from the tree re-adds the same instance with its controls as they were
        /// left.
        /// </summary>
        private TabPage generalPageTab;
        private TabPage maxDBPageTab;
        private TabPage mdsTabPage;
        private TabPage opcTabPage;
        private TabPage cssTabPage;
        private GeneralSetupPage generalPage;
        private MaxDbSetupPage maxDBPage;
        private MultimediaDatabasePage mdsPage;
        private OPCPage opcPage;
        private MasterCommunicationPage cssPage;
        /// <summary>
        /// Set by InitEntityMgrProxy only when the installation init returns Error.OK, and
        /// Guid.Empty otherwise. FormClosed disconnects and disposes the installation only when
        /// this value is not empty.
        /// </summary>
        public static Guid InstallationGUID;
        /// <summary>
        /// Shared static configuration that the pages are filled from and that saves write to. The
        /// constructor replaces this instance and calls Init on the new one before any page is
        /// built.
        /// </summary>
        public static Configuration.Configuration Conf = new Configuration.Configuration();
        /// <summary>
        /// Set by any page change event and never reset in this form. When it is true, FormClosed
        /// shows the restart notice, even if the changes were discarded later.
        /// </summary>
        private bool ConfigurationChanged = false;

        /// <summary>
        /// Container for the designer-created components, namely the two context menus; Dispose
        /// releases it.
        /// </summary>
        private IContainer components;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem quitToolStripMenuItem;
        private TreeView treeView;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem schließenToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private PictureBox pictureBox1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAllToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private Panel panel1;
        private Panel panel2;
        private Panel panelSeeTecLogo;
        private Panel panelMenu;
        private Panel panelMinimize;
        private Panel panelClose;
        private Panel panel3;
        #endregion

        /// <summary>
        /// Menu shown by PanelMenu_Click. Its File entry is added in the form's Load handler, not
        /// in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ContextMenuStripConfigPanel;

        /// <summary>
        /// Sends log output to log\AdminTool.log under the installation directory. It returns
        /// Error.OK whenever it returns; an exception while reading the installation directory is
        /// not caught here and reaches the constructor.
        /// </summary>
        protected Error InitLogger()
        {
            string BaseDirectory = EnvironmentUtils.GetInstallationDirectory();
            LoggerFactory.InitFromFileOrDefault(string.Empty, FileUtils.CombinePath(BaseDirectory, "log", "AdminTool.log"));
            return Error.OK;
        }

        public SeeTecAdministration()
        {
            // Logging is set up first so that the start banner and any later culture error reach
            // the log file.
            InitLogger();
            Log.Info("SeeTecAdministration", "");
            Log.Info("SeeTecAdministration", "***********************************************************");
            Log.Info("SeeTecAdministration", "*");
            Log.Info("SeeTecAdministration", "* Start Examplesoft Administration");
            Log.Info("SeeTecAdministration", "*");
            Log.Info("SeeTecAdministration", "*");
            try
            {
                // GetInstallationIDs()[0] throws when no installation is registered. The empty
                // catch lets start-up continue, and the banner is then written without a version
                // line.
                Log.Info("SeeTecAdministration", "* Software Version " + InstallationManager.GetLongInstallationName(InstallationManager.GetInstance().GetInstallationIDs()[0]));
            }
            catch
            {

            }
            Log.Info("SeeTecAdministration", "*");
            Log.Info("SeeTecAdministration", "***********************************************************");

            // The tool's own settings are loaded first because the culture to apply is read from
            // them.
            SeeTecAdministrationConf.Conf = SeeTecAdministrationConf.Load();
            try
            {
                // CurrentCulture and CurrentUICulture are both set from the same value, so number
                // formats and resource strings follow one language.
                Thread.CurrentThread.CurrentCulture = SeeTecAdministrationConf.Conf.Culture;
                Thread.CurrentThread.CurrentUICulture = SeeTecAdministrationConf.Conf.Culture;                
            }
            catch (Exception) // ArgumentNullException, CultureNotFoundException
            {
                // On failure the thread keeps its existing culture, and that culture is written
                // back and stored, so the next start reads a usable value instead of failing the
                // same way.
                SeeTecAdministrationConf.Conf.Culture = Thread.CurrentThread.CurrentCulture;
                SeeTecAdministrationConf.Conf.Store();
            }

            // A culture that was set but is rejected by LocalizationHelper is replaced by en-us
            // for this run only. Unlike the branch above, nothing is stored here, so the same
            // check runs again on the next start.
            if (!LocalizationHelper.IsValidCulture())
            {
                Log.Error("SeeTecAdministration", string.Format(" {0} is an invalid culture, switching to English.",Thread.CurrentThread.CurrentCulture.EnglishName));
                CultureInfo newCulture = new CultureInfo("en-us");
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;
            }

            // InitializeComponent applies the localized resources for the current UI culture, so
            // it must run after the culture is settled above.
            InitializeComponent();

            // Save gets Ctrl+S and Save All gets Ctrl+Shift+S. Their texts come from Resource1 and
            // replace whatever the designer resources set.
            this.saveToolStripMenuItem.ShortcutKeys = Keys.S | Keys.Control;
            this.saveToolStripMenuItem.ShowShortcutKeys = true;
            this.saveToolStripMenuItem.Text = Resource1.ConfigurationMenuButtonSave;
            this.saveAllToolStripMenuItem.ShowShortcutKeys = true;
            this.saveAllToolStripMenuItem.ShortcutKeys = Keys.S | Keys.Shift | Keys.Control;
            this.saveAllToolStripMenuItem.Text = Resource1.Menu_SaveAll;

            // hide standard page
            this.tabControl1.Visible = false;           

            // The Opening handler lets the tab menu appear only while the mouse is over a tab
            // header.
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);

            this.quitToolStripMenuItem.Text = Resource1.Menu_Quit;
            this.languageToolStripMenuItem.Text = Resource1.Menu_Change_Language;
            // Conf.Init must run before GenerateTreeViewNodesAndTabPages. That method reads the
            // availability flags and values Init fills in to decide which pages to build and what
            // to put in them.
            Conf = new Configuration.Configuration();

            Conf.Init();
            DelegateUtils.SetDispatcherThread();
            GenerateTreeViewNodesAndTabPages();

            
            // generalPageTab is null only if page generation failed before creating it. Otherwise
            // the general page opens as the first tab and its tree node is selected.
            if (this.generalPageTab != null)
            {
                this.treeView.Focus();
                this.treeView.SelectedNode = this.treeView.Nodes["general"];
                this.tabControl1.TabPages.Add(this.generalPageTab);
                this.tabControl1.SelectedTab = this.generalPageTab;
                this.tabControl1.Visible = true;

                try
                {
                    // A failure to load the logo image is ignored, and the picture box keeps
                    // whatever image it had.
                    pictureBox1.Image = ImageCacheManager.GetImage(Guid.Empty, ImageIdentifier.VMS_IND_VideoManagementSystem_Logo, 640);
                    pictureBox1.Visible = true;
                }
                catch
                {

                }
            }
            #region set menu images

            //language context menu strip image
            this.languageToolStripMenuItem.Image = Image.FromStream(typeof(ImageIdentifier).Assembly.GetManifestResourceStream("SeeTec.ImageResources.AdminTool.Sprachauswahl_16x16.png"));
            //save all context menu strip image
            this.saveAllToolStripMenuItem.Image = Image.FromStream(typeof(ImageIdentifier).Assembly.GetManifestResourceStream("SeeTec.ImageResources.AdminTool.SaveAllHS.png"));
            //save context menu strip image
            this.saveToolStripMenuItem.Image = Image.FromStream(typeof(ImageIdentifier).Assembly.GetManifestResourceStream("SeeTec.ImageResources.AdminTool.saveHS.png"));
            //quit context menu strip image
            this.quitToolStripMenuItem.Image = Image.FromStream(typeof(ImageIdentifier).Assembly.GetManifestResourceStream("SeeTec.ImageResources.AdminTool.Beenden_16.gif"));
            // Items[0] is the close item created in InitializeComponent. A failure to load its
            // icon only leaves that item without an image.
            try
            {
                this.contextMenuStrip1.Items[0].Image = Image.FromStream(typeof(ImageIdentifier).Assembly.GetManifestResourceStream("SeeTec.ImageResources.AdminTool.delete.ico"));
            }
            catch
            {

            }

            #endregion


        }
        /// <summary>
        /// Logs in to the installation on localhost at the given port with one user and two
        /// passwords. It returns the init result, or Error.Unknown when Init returns null.
        /// InstallationGUID is updated only when the result is Error.OK.
        /// </summary>
        public static Error InitEntityMgrProxy(string user,string pass,string pass2,int port)
        {
            Error result = Error.Unknown;
            ClientLoginInfo loginInfo = new ClientLoginInfo();
            loginInfo.User = user;
            loginInfo.Password = pass;
            loginInfo.Password2 = pass2;
            loginInfo.Port = port;
            loginInfo.Host = "localhost";
            // The lambda reads InstallationID and both passwords from loginInfo when it is
            // invoked, not when it is created, so it sees whatever loginInfo holds at the time of
            // the call.
            loginInfo.ChangePassword = () => ChangePassword(loginInfo.InstallationID, loginInfo.Password, loginInfo.Password2);
            MethodResult<Guid> initResult = InstallationManager.GetInstance().Init(loginInfo); 
            if (initResult != null && initResult.Result == Error.OK)
            {
                InstallationGUID = initResult.ReturnValue;
            }
            if (initResult != null)
            {
                result = initResult.Result;
            }
            return result;
        }
        /// <summary>
        /// Handles only the dialog, the validation messages and the wait cursor; the static
        /// overload below makes the actual change.
        /// </summary>
        public static bool ChangePassword(Guid installationID, string password, string password2)
        {
            string msg;
            bool done;
            ChangePasswordDialog dlg = new ChangePasswordDialog();
            // The dialog is preset from the current user. NeedSecurePass starts from that user's
            // ForceSecurePassword flag, and EnableSecurePass is true only when the current user ID
            // equals 1001.
            User u = InstallationManager.GetInstance().GetInstallation(installationID).AuthAgent.GetUser(InstallationManager.GetInstance().GetInstallation(installationID).AuthAgent.CurrentUserID);
            dlg.NeedSecurePass = u.ForceSecurePassword;
            dlg.EnableSecurePass = InstallationManager.GetInstance().GetInstallation(installationID).AuthAgent.CurrentUserID == 1001;

            // done is false when the dialog must be shown again, after invalid input or a failed
            // change, and true to leave the loop. Cancelling the dialog returns false at once; a
            // return of true means the password was changed.
            do
            {
                done = true;
                DialogResult response = dlg.ShowDialog();
                if (response != DialogResult.OK)
                    return false;

                // CheckInput is given the password and password2 passed in by the caller. When it
                // rejects them, its message is shown and the same dialog instance is opened again.
                if (!dlg.CheckInput(password,password2,out msg))
                {
                    System.Windows.Forms.MessageBox.Show(msg, Resource1.Common_Caption_Error, MessageBoxButtons.OK);
                    done = false;
                    continue;
                }

                // The wait cursor state is saved and restored around the change, so a caller that
                // was already showing the wait cursor keeps it.
                bool waitcursor = DelegateUtils.WaitCursor;
                DelegateUtils.WaitCursor = true;
                // The new passwords are read from the dialog. Pass2 counts only when the dialog's
                // NeedSecondPass is true.
                Error result = ChangePassword(installationID, dlg.NeedSecurePass, dlg.Pass, dlg.NeedSecondPass, dlg.Pass2);
                DelegateUtils.WaitCursor = waitcursor;
                if (result != Error.OK)
                {
                    System.Windows.Forms.MessageBox.Show(Resource1.PasswordChange_PasswordNotChanged, Resource1.Common_Caption_Error, MessageBoxButtons.OK);
                    done = false;
                    continue;
                }
                System.Windows.Forms.MessageBox.Show(Resource1.PasswordChange_PasswordChanged, Resource1.Common_Caption_Info, MessageBoxButtons.OK);

                done = true;
            } while (!done);
            return true;
        }
        /// <summary>
        /// Trims the passwords, then updates the current user entity (ForceSecurePassword and the
        /// last password change time) and saves it, and only after that sets the new password. If
        /// loading or saving the user fails, that error is returned and the password is not
        /// touched. Once the user is saved, the result is whatever SetPasswordWithPlainPass
        /// returns.
        /// </summary>
        public static Error ChangePassword(Guid InstallationID,bool UseSecurePassword, string Password, bool UsePassword2, string Password2)
        {
            InstallationFacade installation = InstallationManager.GetInstance().GetInstallation(InstallationID);
            string newPass = Password.Trim();
            // newPass2 stays null when no second password is used, and Password2 is then not read
            // at all.
            string newPass2 = null;
            if (UsePassword2)
            {
                newPass2 = Password2.Trim();
            }

            MethodResult<User> getUser = installation.EntityAgent.GetHeavyweightEntityByID<User>(installation.AuthAgent.CurrentUserID);
            Error result;
            // A failed lookup of the current user returns its error at once, before anything is
            // written.
            if (getUser.Result == Error.OK)
            {
                User user = getUser.ReturnValue;
                user.ForceSecurePassword = UseSecurePassword;
                user.UpdateLastPassChange();
                result = installation.EntityAgent.SetEntity(user);

                if (result != Error.OK)
                {
                    return result;
                }
            }
            else
            {
                return getUser.Result;
            }
            
            // The installation's Salt is passed to the auth agent together with the trimmed plain
            // passwords.
            result = installation.AuthAgent.SetPasswordWithPlainPass(installation.AuthAgent.CurrentUserID, newPass, newPass2, installation.Salt);
            return result;
        }

        /// <summary>
        /// Builds one tree node and one TabPage for each available configuration area. The node
        /// Name, the tab Name and the tab Tag all get the same key, and the tree click handler, the
        /// tab selection handlers and the save code match on it. Pages are created here but not
        /// added to tabControl1; the constructor opens the general one and the tree opens the
        /// others. An exception is logged and stops the build, so later pages stay null and their
        /// nodes are missing.
        /// </summary>
        private void GenerateTreeViewNodesAndTabPages()
        {
            try
            {
                string rootPath = string.Empty;
                try
                {
                    rootPath = EnvironmentUtils.GetInstallationDirectory();
                }
                catch (Exception ex)
                {
                    Log.Error("GenerateTreeViewNodesAndTabPages", " Can't find installation directory. " + ex.Message);
                }
                // The general page is built whatever the availability flags say. After this point
                // generalPage is non-null unless a control constructor threw.
                TreeNode generalOptions = new TreeNode(Resource1.General_Options);
                generalOptions.Name = "general";
                treeView.Nodes.Add(generalOptions);
                generalPageTab = new TabPage(Resource1.General_Options);
                generalPageTab.BackColor = Color.FromArgb(75, 78, 85);
                generalPageTab.ForeColor = System.Drawing.Color.Silver;
                generalPageTab.Name = "general";
                generalPageTab.Tag = "general";
                // initialize GeneralSetup page
                generalPage = new GeneralSetupPage();
                generalPage.Dock = DockStyle.Fill;
                generalPage.Visible = true;                   
                generalPage.SetIPAddresses(Conf.IpAddresses);
                generalPage.AccessibleName = "GeneralConfigPage";
                // The network password is placed as plain text into the page's field, and the save
                // code reads it back from there.
                generalPage.tbNetworkPass.Text = Conf.NetPassword.PasswordPlain;
                generalPage.Parent = generalPageTab;

                // With an entity manager, the host, port and address fields come from its
                // configuration. An empty ServerAddress is shown as the localized Automatic text,
                // and the save code turns that text back into an empty string.
                if (!Conf.EntMgrNotAvailable)
                {
                    if (string.IsNullOrEmpty(Conf.EntManager.Conf.ServerAddress))
                    {
                        generalPage.IPHostnameTextBox.Text = Resource1.Automatic;
                    }
                    else
                    {
                        generalPage.IPHostnameTextBox.Text = Conf.EntManager.Conf.ServerAddress;
                    }
                    // The hostname field is always set to localhost here; the port comes from the
                    // entity manager configuration.
                    generalPage.SetHostnameAndPort("localhost", Conf.EntManager.Conf.Serverport);
                }

                if (!Conf.DbNotAvailable)
                {
                    TreeNode db = new TreeNode(Resource1.MaxDB);
                    db.Name = "db";
                    treeView.Nodes.Add(db);
                    maxDBPageTab = new TabPage(Resource1.MaxDB);
                    maxDBPageTab.Name = "db";
                    maxDBPageTab.Tag = "db";
                    maxDBPage = new MaxDbSetupPage();
                    maxDBPage.Dock = DockStyle.Fill;
                    maxDBPage.Visible = true;
                    maxDBPage.Parent = maxDBPageTab;
                    maxDBPage.AccessibleName = "MaxDBConfigPage";

                    // Backup and reload are disabled when the entity manager is unavailable or not
                    // running.
                    if (Conf.EntMgrNotAvailable || !Conf.EntMgrRunning)
                    {
                        maxDBPage.backupDBButton.Enabled = false;
                        maxDBPage.reloadButton.Enabled = false;
                    }

                    // A non-blank CoreServiceHost in the entity manager configuration also
                    // disables backup and restore and shows labelCSSWarning.
                    if (!Conf.EntMgrNotAvailable && !string.IsNullOrWhiteSpace(Conf.EntManager.Conf.CoreServiceHost))
                    {
                        // No DB backup and restore if CSS Master gets configured
                        maxDBPage.backupDBButton.Enabled = false;
                        maxDBPage.restoreButton.Enabled = false;
                        maxDBPage.labelCSSWarning.Visible = true;
                    }

                    // The db page's change event only sets ConfigurationChanged and enables Save.
                    // Its tab title gets no "*", so saving that tab never writes anything.
                    maxDBPage.OnMaxDbSetupPageChangedHandler += new AdministratonTool.MaxDbSetupPage.MaxDbSetupPageChanged(MaxDBPage_OnMaxDbSetupPageChangedHandler);
                }
                if (!Conf.MdsMgrNotAvailable)
                {
                    TreeNode mds = new TreeNode(Resource1.MDB_Service);
                    mds.Name = "mds";
                    treeView.Nodes.Add(mds);
                    mdsTabPage = new TabPage(Resource1.MDB_Service);
                    mdsTabPage.Name = "mds";
                    mdsTabPage.Tag = "mds";
                    mdsPage = new MultimediaDatabasePage();
                    mdsPage.Dock = DockStyle.Fill;
                    mdsPage.Visible = true;
                    // SetZones fills the page from Conf.MdsManager.Zones. On save, that list is
                    // rebuilt from the page's zones.
                    mdsPage.SetZones(Conf.MdsManager.Zones);
                    mdsPage.Parent = mdsTabPage;
                    mdsPage.AccessibleName = "MdsConfigPage";
                    // When stored credentials exist, the checkbox starts checked and the user and
                    // plain password are shown. Otherwise the page keeps its defaults.
                    if (!Conf.UserCredentialNotAvailable)
                    {
                        mdsPage.userPasswordCheckBox.Checked = true;
                        mdsPage.userTextBox.Text = Conf.Credentials.User;
                        mdsPage.passwordTextBox.Text = Conf.Credentials.NASPassPlain;
                    }
                    mdsPage.OnMultimediaDatabasePageChangedHandler += new MultimediaDatabasePage.MultimediaDatabasePageChanged(Page_OnMultimediaDatabasePageChangedHandler);

                    // Without an entity manager, the general page's host, port and address come
                    // from the MDS configuration instead. The general block above skipped these
                    // fields in that case, so nothing is overwritten.
                    if (Conf.EntMgrNotAvailable)
                    {
                        if (string.IsNullOrEmpty(Conf.MdsManager.ServerAddress))
                        {
                            generalPage.IPHostnameTextBox.Text = Resource1.Automatic;
                        }
                        else
                        {
                            generalPage.IPHostnameTextBox.Text = Conf.MdsManager.ServerAddress;
                        }
                        generalPage.SetHostnameAndPort(Conf.MdsManager.EntMgrHost, Conf.MdsManager.EntMgrPort);
                    }
                }
                if (!Conf.OpcMgrNotAvailable)
                {
                    TreeNode opc = new TreeNode(Resource1.OPC_Service);
                    opc.Name = "opc";
                    treeView.Nodes.Add(opc);
                    opcTabPage = new TabPage(Resource1.OPC_Service);
                    opcTabPage.Name = "opc";
                    opcTabPage.Tag = "opc";
                    opcPage = new OPCPage();
                    opcPage.Dock = DockStyle.Fill;
                    opcPage.Visible = true;
                    opcPage.Parent = opcTabPage;
                    // The OPC port is shown as its integer text; saving parses it back with
                    // TryGetPort.
                    opcPage.opcPortTextBox.Text = Conf.OpcManager.OPCPort.ToString();
                    opcPage.OnOPCServiceSetupPageChangedHandler += new OPCPage.OPCServiceSetupPageChanged(OpcPage_OnOPCServiceSetupPageChangedHandler);
                }
                
                // For a css installation the css page is added and the general page is rearranged.
                // The entity manager group is hidden, the network password group moves to the
                // server communications group's position shifted down 5 pixels, and the server
                // communications group takes the hidden group's place.
                if (Conf.IsCSS)
                {
                    TreeNode css = new TreeNode(Resource1.AdminTool_CSM);
                    css.Name = "css";
                    treeView.Nodes.Add(css);
                    cssTabPage = new TabPage(Resource1.AdminTool_CSM);
                    cssTabPage.Name = "css";
                    cssTabPage.Tag = "css";
                    cssPage = new MasterCommunicationPage();
                    cssPage.Dock = DockStyle.Fill;
                    cssPage.Visible = true;
                    cssPage.Parent = cssTabPage;
                    // The css page shows CoreServiceHost and CoreServicePort from the entity
                    // manager configuration; saving that tab writes them back.
                    cssPage.SetHostnameAndPort(Conf.EntManager.Conf.CoreServiceHost, Conf.EntManager.Conf.CoreServicePort);
                    cssPage.OnMasterCommunicationPageChangedHandler += new MasterCommunicationPage.MasterCommunicationPageChanged(CssPage_OnMasterCommunicationPageChangedHandler);

                    generalPage.entityManagerGroupBox.Visible = false;
                    // The order matters here: the server communications location is read before
                    // that group is moved. Example: with that group at (10,120) and the entity
                    // manager group at (10,20), the password group ends at (10,125) and the server
                    // communications group at (10,20).
                    generalPage.networkPasswordGroupBox.Location = generalPage.serverCommunicationsgroupBox.Location;
                    generalPage.networkPasswordGroupBox.Location = new System.Drawing.Point(generalPage.networkPasswordGroupBox.Location.X, generalPage.networkPasswordGroupBox.Location.Y+5);
                    generalPage.serverCommunicationsgroupBox.Location = generalPage.entityManagerGroupBox.Location;
                    
                }
                if (generalPage != null)
                {
                    // The general page's change handler is attached only after all of its fields
                    // are filled, including the ones taken from the MDS configuration.
                    generalPage.OnGeneralSetupPageChangedHandler += new GeneralSetupPage.GeneralSetupPageChanged(Page_OnGeneralSetupPageChangedHandler);
                }
            }
            catch (Exception ex)
            {
                Log.Error("", ex.Message + " " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Marks the OPC tab: the first open tab whose title contains the OPC title and has no "*"
        /// gets one appended. If the tab is not open, no title changes, but ConfigurationChanged is
        /// still set and Save enabled.
        /// </summary>
        void OpcPage_OnOPCServiceSetupPageChangedHandler()
        {
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains(Resource1.OPC_Service))
                {
                    if (!gpage.Text.Contains("*"))
                    {
                        gpage.Text = gpage.Text + "*";
                        break;
                    }
                }
            }
            ConfigurationChanged = true;
            saveToolStripMenuItem.Enabled = true;
        }
        /// <summary>
        /// Same marking as the OPC handler, applied to the tab titled with the css text.
        /// </summary>
        void CssPage_OnMasterCommunicationPageChangedHandler()
        {
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains(Resource1.AdminTool_CSM))
                {
                    if (!gpage.Text.Contains("*"))
                    {
                        gpage.Text = gpage.Text + "*";
                        break;
                    }
                }
            }
            ConfigurationChanged = true;
            saveToolStripMenuItem.Enabled = true;
        }

        void MaxDBPage_OnMaxDbSetupPageChangedHandler()
        {
            ConfigurationChanged = true;
            saveToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Same marking as the OPC handler, applied to the tab titled with the MDB service text,
        /// whatever the bool argument is.
        /// </summary>
        void Page_OnMultimediaDatabasePageChangedHandler(bool userCredentials)
        {
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains(Resource1.MDB_Service))
                {
                    if (!gpage.Text.Contains("*"))
                    {
                        gpage.Text = gpage.Text + "*";
                        break;
                    }
                }
            }
            ConfigurationChanged = true;
            saveToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Same marking as the OPC handler, applied to the tab titled with the general options
        /// text.
        /// </summary>
        void Page_OnGeneralSetupPageChangedHandler()
        {
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains(Resource1.General_Options))
                {
                    if (!gpage.Text.Contains("*"))
                    {
                        gpage.Text = gpage.Text + "*";
                        break;
                    }
                }
            }
            ConfigurationChanged = true;
            saveToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Close raises FormClosing, where the unsaved tabs are handled.
        /// </summary>
        private void BeendenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs only after the close was not cancelled. The restart notice appears if any page
        /// reported a change during this run. The installation is disconnected and disposed only if
        /// InitEntityMgrProxy succeeded earlier.
        /// </summary>
        private void SeeTecAdministration_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ConfigurationChanged)
            {
                System.Windows.Forms.MessageBox.Show(Resource1.Changes_Need_Restart, Resource1.Common_Caption_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if(InstallationGUID != Guid.Empty)
            {
                InstallationManager.GetInstance().GetInstallation(InstallationGUID).Disconnect();
                InstallationManager.GetInstance().GetInstallation(InstallationGUID).Dispose();
            }
        }

        /// <summary>
        /// Opens the language dialog preset with the stored culture. Only an OK answer with a
        /// different culture is stored, and a null culture means the Windows default. The running
        /// window's culture is not changed, only the stored setting, which is why the restart
        /// message is shown. The dialog is disposed in every case.
        /// </summary>
        private void LanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LanguageDialog dlg = new LanguageDialog();

            dlg.Culture = SeeTecAdministrationConf.Conf.Culture;
            dlg.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = dlg.ShowDialog(this);

            // Picking the culture that is already stored leaves the settings untouched and shows
            // no message.
            if (result == DialogResult.OK && !LocalizationHelper.CulturesEqual(dlg.Culture, SeeTecAdministrationConf.Conf.Culture))
            {
                if (dlg.Culture != null)
                {
                    Log.Info("LanguageToolStripMenuItem_Click", " Language was changed to " + dlg.Culture.EnglishName);
                }
                else
                {
                    Log.Info("LanguageToolStripMenuItem_Click", " Language was changed to Windows default.");
                }
                MessageBox.Show(Resource1.Need_Restart_Description, Resource1.Need_Restart_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                SeeTecAdministrationConf.Conf.Culture = dlg.Culture;
                SeeTecAdministrationConf.Conf.Store();
            }

            dlg.Dispose();
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        /// <summary>
        /// Shows the about dialog modally, centred on this form, and disposes it when it closes. It
        /// is reached from the Help menu and from panel3.
        /// </summary>
        private void ShowAbout()
        {
            AboutDialog ad = new AboutDialog();
            ad.StartPosition = FormStartPosition.CenterParent;
            ad.ShowDialog();
            ad.Dispose();
            ad = null;
        }

        /// <summary>
        /// Clicking a node shows the tab control and hides the logo picture. For the clicked node's
        /// key, the open tab whose title contains that area's title is selected, with or without
        /// "*". If none is open, the stored TabPage for that key is added and selected, with its
        /// controls as they were left.
        /// </summary>
        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if(!this.tabControl1.Visible)
            {
                this.tabControl1.Visible = true;
                this.pictureBox1.Visible = false;
            }

            // Each key is tested on its own. A node with any other name changes only the
            // visibility set above.
            if (e.Node.Name.Equals("general"))
            {
                bool found = false;
                foreach(TabPage gpage in this.tabControl1.TabPages)
                {
                    if(gpage.Text.Contains(Resource1.General_Options))
                    {
                        if (!gpage.Text.Contains("*"))
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                        else
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                    }
                }
                if(!found)
                {
                    this.tabControl1.TabPages.Add(this.generalPageTab);
                    this.tabControl1.SelectedTab = this.generalPageTab;
                }
            }
            if (e.Node.Name.Equals("mds"))
            {
                bool found = false;
                foreach (TabPage gpage in this.tabControl1.TabPages)
                {
                    if (gpage.Text.Contains(Resource1.MDB_Service))
                    {
                        if (!gpage.Text.Contains("*"))
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                        else
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    this.tabControl1.TabPages.Add(this.mdsTabPage);
                    this.tabControl1.SelectedTab = this.mdsTabPage;
                }
            }
            if (e.Node.Name.Equals("opc"))
            { 
                bool found = false;
                foreach (TabPage gpage in this.tabControl1.TabPages)
                {
                    if (gpage.Text.Contains(Resource1.OPC_Service))
                    {
                        if (!gpage.Text.Contains("*"))
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                        else
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    this.tabControl1.TabPages.Add(this.opcTabPage);
                    this.tabControl1.SelectedTab = this.opcTabPage;
                }
            }
            if (e.Node.Name.Equals("db"))
            {
                bool found = false;
                foreach (TabPage gpage in this.tabControl1.TabPages)
                {
                    if (gpage.Text.Contains(Resource1.MaxDB))
                    {
                        if (!gpage.Text.Contains("*"))
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                        else
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    this.tabControl1.TabPages.Add(this.maxDBPageTab);
                    this.tabControl1.SelectedTab = this.maxDBPageTab;
                }
            }
            if (e.Node.Name.Equals("css"))
            {
                bool found = false;
                foreach (TabPage gpage in this.tabControl1.TabPages)
                {
                    if (gpage.Text.Contains(Resource1.AdminTool_CSM))
                    {
                        if (!gpage.Text.Contains("*"))
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                        else
                        {
                            found = true;
                            this.tabControl1.SelectedTab = gpage;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    this.tabControl1.TabPages.Add(this.cssTabPage);
                    this.tabControl1.SelectedTab = this.cssTabPage;
                }
            }
        }

        /// <summary>
        /// Keeps the tree in step with the tabs: the node whose Name equals the selected tab's Name
        /// becomes the selected node. TabControl1_SelectionChanged does the same on
        /// SelectedIndexChanged.
        /// </summary>
        private void TabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != null)
            {
                if (e.TabPage.Name.Equals("general"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["general"];
                }
                if (e.TabPage.Name.Equals("mds"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["mds"];
                }
                if (e.TabPage.Name.Equals("opc"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["opc"];
                }
                if (e.TabPage.Name.Equals("db"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["db"];
                }
                if (e.TabPage.Name.Equals("css"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["css"];
                }
            }
        }

        /// <summary>
        /// Wraps value in double quotes for a process command line, following the rules the Windows
        /// C runtime uses to split arguments. Backslashes are literal unless they come before a
        /// quote or before the closing quote, where they must be doubled. null is treated as empty
        /// and gives "".
        /// </summary>
        internal static string QuoteArgument(string value)
        {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                // Backslashes are only counted here; how many get written depends on the character
                // that follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote, each pending backslash is doubled and one more escapes the
                    // quote. Example: a\"b gives "a\\\"b".
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Before any other character the pending backslashes are written unchanged, so
                    // C:\dir keeps its single backslash.
                    quoted.Append('\\', backslashes);
                }
                quoted.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote. Example:
            // C:\dir\ gives "C:\dir\\".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// Reads the port that a tab is saved with. Text that is not a whole number shows the port
        /// warning and gives false, and the caller then writes nothing of that tab.
        /// </summary>
        private static bool TryGetPort(TextBox portBox, out int port)
        {
            // int.TryParse uses the current culture and accepts surrounding white space and a
            // sign, so " 8080 " passes. Text outside the Int32 range fails.
            if (int.TryParse(portBox.Text, out port))
            {
                return true;
            }
            MessageBox.Show(Resource1.Warning_Port, Resource1.Common_Caption_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// The menu opens only when the mouse is over a tab header. GetTabRect works in the tab
        /// control's client coordinates, so the screen mouse position is converted first. With no
        /// tabs, overTab stays false and the menu is cancelled.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point screenPoint = Control.MousePosition;
            bool overTab = false;
            if (this.tabControl1.TabPages.Count > 0)
            {
                for (int i = 0; i < tabControl1.TabCount; i++)
                {
                    if (tabControl1.GetTabRect(i).Contains(this.tabControl1.PointToClient(screenPoint)))
                    {
                        overTab = true;
                        break;
                    }
                }
            }
            if (overTab == false)
            {
                e.Cancel = true;
                return;
            }
            if (this.tabControl1.TabPages.Count == 0)
            {
                this.contextMenuStrip1.Hide();
                this.contextMenuStrip1.Enabled = false;
                return;
            }
            // Enables the menu again, since CloseToolStripMenuItem_Click disables it when it runs
            // with no tabs.
            this.contextMenuStrip1.Enabled = true;
        }

        /// <summary>
        /// Saves or discards the selected tab and then closes it. Save, Save All and form closing
        /// reuse it with a null sender: the answer is taken as Yes without asking, and the tab
        /// stays open. From the menu the user is asked first; Cancel leaves everything unchanged,
        /// and Yes or No removes the tab. A port that is not a whole number is refused with a
        /// warning: nothing of the tab is written, and it stays open with its "*".
        /// </summary>
        private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.TabPages.Count > 0)
            {
                this.contextMenuStrip1.Enabled = true;
                // A tab without "*" skips saving and discarding and goes straight to the removal
                // step below.
                if (this.tabControl1.SelectedTab.Text.Contains("*"))
                {
                    DialogResult result = DialogResult.None;
                    if (sender != null)
                    {
                        result = MessageBox.Show(Resource1.Unsaved_Changes, Resource1.Common_Caption_Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        result = DialogResult.Yes;
                    }

                    if (result == DialogResult.Yes)
                    {
                        // Saving the general tab writes one port to each of the four managers that
                        // is available. It becomes the entity manager's Serverport, the MDS and CM
                        // managers' EntMgrPort and the OPC manager's CoreServicePort. The host
                        // text goes to MDS, OPC and CM, while the entity manager configuration
                        // gets the address but no host. The port is parsed first, so a refused
                        // port writes nothing, not even the network password.
                        if (tabControl1.SelectedTab.Tag.Equals("general"))
                        {
                            int port;
                            if (!TryGetPort(this.generalPage.portTextBox, out port))
                            {
                                return;
                            }
                            if (!Conf.EntMgrNotAvailable)
                            {
                                Conf.EntManager.Conf.Serverport = port;
                                // The localized Automatic text marks an automatic address and is
                                // written as an empty string; any other text is stored as typed.
                                // Example: with Automatic shown, ServerAddress becomes "".
                                if (this.generalPage.IPHostnameTextBox.Text.Equals(Resource1.Automatic))
                                {
                                    Conf.EntManager.Conf.ServerAddress = "";
                                }
                                else
                                {
                                    Conf.EntManager.Conf.ServerAddress = this.generalPage.IPHostnameTextBox.Text;
                                }
                                Conf.EntManager.WriteEntConfiguration();
                            }
                            if (!Conf.MdsMgrNotAvailable)
                            {
                                Conf.MdsManager.EntMgrPort = port;
                                Conf.MdsManager.EntMgrHost = this.generalPage.hostnameTextBox.Text;
                                if (this.generalPage.IPHostnameTextBox.Text.Equals(Resource1.Automatic))
                                {
                                    Conf.MdsManager.ServerAddress = "";
                                }
                                else
                                {
                                    Conf.MdsManager.ServerAddress = this.generalPage.IPHostnameTextBox.Text;
                                }
                                Conf.MdsManager.WriteMDSConfiguration();
                            }
                            if (!Conf.OpcMgrNotAvailable)
                            {
                                Conf.OpcManager.CoreServicePort = port;
                                Conf.OpcManager.CoreServiceHost = this.generalPage.hostnameTextBox.Text;
                                if (this.generalPage.IPHostnameTextBox.Text.Equals(Resource1.Automatic))
                                {
                                    Conf.OpcManager.ServerAddress = "";
                                }
                                else
                                {
                                    Conf.OpcManager.ServerAddress = this.generalPage.IPHostnameTextBox.Text;
                                }
                                Conf.OpcManager.WriteOPCConfiguration();
                            }
                            if (!Conf.CmMgrNotAvailable)
                            {
                                Conf.CmManager.EntMgrPort = port;
                                Conf.CmManager.EntMgrHost = this.generalPage.hostnameTextBox.Text;
                                if (this.generalPage.IPHostnameTextBox.Text.Equals(Resource1.Automatic))
                                {
                                    Conf.CmManager.ServerAddress = "";
                                }
                                else
                                {
                                    Conf.CmManager.ServerAddress = this.generalPage.IPHostnameTextBox.Text;
                                }
                                Conf.CmManager.WriteCMConfiguration();
                            }

                            // The network password is stored whenever the general tab is saved
                            // with a valid port, whether or not any manager is available.
                            Conf.NetPassword.PasswordPlain = this.generalPage.tbNetworkPass.Text;
                            Conf.NetPassword.Store();

                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }

                        // The css host and port are written only when an entity manager is
                        // available. Without one, nothing is parsed or written, but the "*" is
                        // still cleared.
                        if (tabControl1.SelectedTab.Tag.Equals("css"))
                        {
                            if (!Conf.EntMgrNotAvailable)
                            {
                                int port;
                                if (!TryGetPort(this.cssPage.portTextBox, out port))
                                {
                                    return;
                                }
                                Conf.EntManager.Conf.CoreServiceHost = this.cssPage.hostnameTextBox.Text;
                                Conf.EntManager.Conf.CoreServicePort = port;
                                Conf.EntManager.WriteEntConfiguration();
                            }

                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }

                        // A tab tagged core only loses its "*"; nothing is written.
                        if (tabControl1.SelectedTab.Tag.Equals("core"))
                        {
                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("mds"))
                        {
                            // The general page's host, port and address are copied into the MDS
                            // config only while that page has no unsaved changes and its port is a
                            // whole number. Pending edits on the general page are written when that
                            // page itself is saved.
                            int port;
                            if (!this.generalPageTab.Text.Contains("*") && int.TryParse(this.generalPage.portTextBox.Text, out port))
                            {
                                Conf.MdsManager.EntMgrPort = port;
                                Conf.MdsManager.EntMgrHost = this.generalPage.hostnameTextBox.Text;
                                if (this.generalPage.IPHostnameTextBox.Text.Equals(Resource1.Automatic))
                                {
                                    Conf.MdsManager.ServerAddress = "";
                                }
                                else
                                {
                                    Conf.MdsManager.ServerAddress = this.generalPage.IPHostnameTextBox.Text;
                                }
                            }
                            // The checkbox decides the credentials. When it is checked,
                            // credentials are set (the object is created if needed) and marked
                            // available. When it is unchecked, Conf.Credentials is left as it was.
                            Conf.CredentialsChecked = this.mdsPage.userPasswordCheckBox.Checked;
                            
                            if (Conf.CredentialsChecked)
                            {
                                Conf.UserCredentialNotAvailable = false;
                                if (Conf.Credentials == null)
                                {
                                    Conf.Credentials = new UserCredentials();
                                }
                                Conf.Credentials.User = this.mdsPage.userTextBox.Text;
                                Conf.Credentials.NASPassPlain = this.mdsPage.passwordTextBox.Text;
                            }
                            // There are three outcomes. Checked stores the credentials and points
                            // the VMS_MDS service at that account. Unchecked, with credentials
                            // available before, deletes the credentials file and resets the
                            // service to LocalSystem. Unchecked with none available leaves the
                            // service alone.
                            if (!Conf.UserCredentialNotAvailable)
                            {
                                if (Conf.CredentialsChecked)
                                {
                                    // Store runs before the user name gets the ".\" prefix below.
                                    Conf.Credentials.Store();
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(Conf.Credentials.User))
                                        {
                                            // A user name without a backslash is taken as a local
                                            // account, so "svc" becomes ".\svc"; a name such as
                                            // DOMAIN\svc is kept as it is.
                                            if (!Conf.Credentials.User.Contains("\\"))
                                            {
                                                Conf.Credentials.User = ".\\" + Conf.Credentials.User;
                                            }

                                            // sc expects a space after "obj=" and after
                                            // "password=". Example for user .\svc with password p:
                                            // config VMS_MDS obj= ".\svc" password= "p". With an
                                            // empty password, the password part is left out.
                                            string cmd = string.Empty;
                                            if (string.IsNullOrEmpty(Conf.Credentials.NASPassPlain))
                                            {
                                                cmd = string.Format(" config VMS_MDS obj= {0}", QuoteArgument(Conf.Credentials.User));
                                            }
                                            else
                                            {
                                                cmd = string.Format(" config VMS_MDS obj= {0} password= {1}", QuoteArgument(Conf.Credentials.User), QuoteArgument(Conf.Credentials.NASPassPlain));
                                            }
                                            try
                                            {
                                                // grant the service logon right to the configured user
                                                try
                                                {
                                                    // The logon right is granted to the name without its
                                                    // first two characters when it contains ".\", so
                                                    // ".\svc" becomes "svc". A nonzero result or an
                                                    // exception is only logged, and sc still runs
                                                    // afterwards.
                                                    long rightResult = -1;
                                                    if (Conf.Credentials.User.Contains(".\\"))
                                                    {
                                                        string username = Conf.Credentials.User.Remove(0, 2);
                                                        rightResult = LsaUtility.SetRight(username, "SeServiceLogonRight");
                                                    }
                                                    else
                                                    {
                                                        rightResult = LsaUtility.SetRight(Conf.Credentials.User, "SeServiceLogonRight");
                                                    }

                                                    if (rightResult != 0)
                                                    {
                                                        Log.Error("CloseToolStripMenuItem_Click", " Error by setting user and password for MDB. Can't set user privileges.");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Log.Error("CloseToolStripMenuItem_Click", " Exception occured. Can't set user privileges. " + ex.Message);
                                                }

                                                // sc runs without a window while the UI thread waits
                                                // for it to exit. Only exit code 0 is logged as
                                                // success, and nothing is shown to the user either
                                                // way.
                                                System.Diagnostics.Process p = new System.Diagnostics.Process();
                                                p.StartInfo.UseShellExecute = false;
                                                p.StartInfo.CreateNoWindow = true;
                                                p.StartInfo.FileName = "sc";
                                                p.StartInfo.Arguments = cmd;
                                                p.Start();
                                                p.WaitForExit();
                                                if (p.ExitCode == 0)
                                                {
                                                    Log.Info("CloseToolStripMenuItem_Click", " Successfully set user and password for MDB.");
                                                }
                                                else
                                                {
                                                    Log.Error("CloseToolStripMenuItem_Click", " Error by setting user and password for MDB.");
                                                }
                                                p.Close();
                                                p.Dispose();
                                                p = null;
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Error("CloseToolStripMenuItem_Click", " Error by setting user and password for MDB. " + ex.Message + " " + ex.StackTrace);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Error("CloseToolStripMenuItem_Click", " Exception occured during setting user and password for MDB and NAS usage. " + ex.ToString());
                                    }
                                }
                                else
                                {
                                    // Unchecking removes conf\NASUserCredentials.xml under the
                                    // installation directory. A failure to delete it is ignored,
                                    // and the service reset below still runs.
                                    FileInfo customUser = new FileInfo(Path.Combine(Conf.InstallationDirectory, @"conf\NASUserCredentials.xml"));
                                    try
                                    {
                                        if (customUser.Exists)
                                        {
                                            customUser.Delete();
                                        }
                                    }
                                    catch (Exception)
                                    { 
                                        
                                    }

                                    try
                                    {
                                        // Sets the service back to the LocalSystem account with no
                                        // password argument.
                                        string cmd = " config VMS_MDS obj= LocalSystem";
                                        try
                                        {
                                            System.Diagnostics.Process p = new System.Diagnostics.Process();
                                            p.StartInfo.UseShellExecute = false;
                                            p.StartInfo.CreateNoWindow = true;
                                            p.StartInfo.FileName = "sc";
                                            p.StartInfo.Arguments = cmd;
                                            p.Start();
                                            p.WaitForExit();
                                            if (p.ExitCode == 0)
                                            {
                                                Log.Info("CloseToolStripMenuItem_Click", " Successfully set user and password for MDB.");
                                            }
                                            else
                                            {
                                                Log.Error("CloseToolStripMenuItem_Click", " Error by setting user and password for MDB.");
                                            }
                                            p.Close();
                                            p.Dispose();
                                            p = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Error("CloseToolStripMenuItem_Click", " Error by setting user and password for MDB. " + ex.Message);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Error("CloseToolStripMenuItem_Click", " Exception occured during setting user and password for MDB and NAS usage. " + ex.ToString());
                                    }
                                }
                            }

                            // The zone list is rebuilt from new Zone objects that copy MaxSize,
                            // Path and Type, so Conf holds no Zone instances of the page. The list
                            // is replaced in memory even when the MDS manager is unavailable, but
                            // written only when it is available.
                            Conf.MdsManager.Zones.Clear();
                            foreach (Zone z in this.mdsPage.Zones)
                            {
                                Zone zone = new Zone();
                                zone.MaxSize = z.MaxSize;
                                zone.Path = z.Path;
                                zone.Type = z.Type;
                                Conf.MdsManager.Zones.Add(zone);
                            }
                            if (!Conf.MdsMgrNotAvailable)
                            {
                                Conf.MdsManager.WriteMDSConfiguration();
                            }
                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        // The OPC port is parsed before anything is written. A valid port is kept
                        // in memory and written to file only when the OPC manager is available.
                        if (tabControl1.SelectedTab.Tag.Equals("opc"))
                        {
                            int port;
                            if (!TryGetPort(this.opcPage.opcPortTextBox, out port))
                            {
                                return;
                            }
                            Conf.OpcManager.OPCPort = port;
                            if (!Conf.OpcMgrNotAvailable)
                            {
                                Conf.OpcManager.WriteOPCConfiguration();
                            }
                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        // A db tab only loses its "*" when saved; nothing is written.
                        if (tabControl1.SelectedTab.Tag.Equals("db"))
                        {
                            this.tabControl1.SelectedTab.Text = this.tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                    }
                    // Discarding reloads the tab's controls from Conf and clears the "*" without
                    // writing anything.
                    if (result == DialogResult.No)
                    {
                        if (tabControl1.SelectedTab.Tag.Equals("general"))
                        {
                            if (!Conf.EntMgrNotAvailable)
                            {
                                generalPage.SetHostnameAndPort("localhost", Conf.EntManager.Conf.Serverport);
                                // Here an empty address is put back as empty text, not as the
                                // Automatic text used at page setup. A later save writes the same
                                // empty address either way.
                                generalPage.IPHostnameTextBox.Text = Conf.EntManager.Conf.ServerAddress;
                            }
                            else
                            {
                                generalPage.SetHostnameAndPort(Conf.MdsManager.EntMgrHost, Conf.MdsManager.EntMgrPort);
                                generalPage.IPHostnameTextBox.Text = Conf.MdsManager.ServerAddress;
                            }
                            generalPage.tbNetworkPass.Text = Conf.NetPassword.PasswordPlain;
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("css"))
                        {
                            if (!Conf.EntMgrNotAvailable)
                            {
                                this.cssPage.hostnameTextBox.Text = Conf.EntManager.Conf.CoreServiceHost;
                                this.cssPage.portTextBox.Text = Conf.EntManager.Conf.CoreServicePort.ToString();
                            }
                                
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("core"))
                        {
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("mds"))
                        {
                            // The mds page is reset from the stored zones, checkbox state and
                            // credentials. With no credentials object, both text boxes are
                            // emptied.
                            mdsPage.SetZones(Conf.MdsManager.Zones);
                            mdsPage.userPasswordCheckBox.Checked = Conf.CredentialsChecked;
                            if (Conf.Credentials != null)
                            {
                                mdsPage.userTextBox.Text = Conf.Credentials.User;
                                mdsPage.passwordTextBox.Text = Conf.Credentials.NASPassPlain;
                            }
                            else
                            {
                                mdsPage.userTextBox.Text = string.Empty;
                                mdsPage.passwordTextBox.Text = string.Empty;
                            }
                            
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("opc"))
                        {
                            // The OPC port text is restored from the value kept in
                            // Conf.OpcManager, which a save updates even when the OPC manager is
                            // unavailable.
                            this.opcPage.opcPortTextBox.Text = Conf.OpcManager.OPCPort.ToString();
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                        if (tabControl1.SelectedTab.Tag.Equals("db"))
                        {
                            tabControl1.SelectedTab.Text = tabControl1.SelectedTab.Text.Replace("*", "");
                        }
                    }
                }
                // Only the context menu removes the tab; saves that pass a null sender leave it
                // open.
                if (sender != null)
                {
                    // Mono throws when the removed tab holds the focus, so the tree takes it first.
                    this.treeView.Focus();
                    this.tabControl1.TabPages.Remove(this.tabControl1.SelectedTab);
                }

                // When the last tab is gone, the tab control is hidden and the logo picture is
                // shown, the reverse of what a tree click does.
                if (this.tabControl1.TabPages.Count == 0)
                {
                    this.tabControl1.Visible = false;
                    this.pictureBox1.Visible = true;
                }
            }
            else
            {
                // With no tabs there is nothing to save or close, so the menu is disabled.
                this.contextMenuStrip1.Enabled = false;
            }
        }

        /// <summary>
        /// Does the same as TabControl1_Selected for SelectedIndexChanged, and also maps a tab
        /// named core to a core node. Nodes returns null for a key with no node, which clears the
        /// tree selection.
        /// </summary>
        private void TabControl1_SelectionChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab != null)
            {
                if (tabControl1.SelectedTab.Name.Equals("general"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["general"];
                }
                if (tabControl1.SelectedTab.Name.Equals("core"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["core"];
                }
                if (tabControl1.SelectedTab.Name.Equals("mds"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["mds"];
                }
                if (tabControl1.SelectedTab.Name.Equals("opc"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["opc"];
                }
                if (tabControl1.SelectedTab.Name.Equals("db"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["db"];
                }
                if (tabControl1.SelectedTab.Name.Equals("css"))
                {
                    this.treeView.SelectedNode = this.treeView.Nodes["css"];
                }
            }
        }

        /// <summary>
        /// Any tab marked with "*" brings up one prompt covering all of them. Cancel keeps the form
        /// open. Yes saves each dirty tab through CloseToolStripMenuItem_Click(null, null), and a
        /// tab that keeps its "*" because its port was refused keeps the form open. No closes
        /// without saving.
        /// </summary>
        private void SeeTecAdministration_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool unsavedChanges = false;
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains("*"))
                {
                    unsavedChanges = true;
                    break;
                }
            }
            if (unsavedChanges)
            {
                DialogResult result = MessageBox.Show(Resource1.Unsaved_Changes, Resource1.Common_Caption_Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Cancel, including closing the message box itself, keeps the form open.
                if (result == DialogResult.Cancel || result == DialogResult.Abort)
                {
                    e.Cancel = true;
                }
                // No falls through: e.Cancel stays false and the form closes without saving.
                if (result == DialogResult.Yes)
                {
                    // Each dirty tab must be selected first because the save routine works on
                    // SelectedTab. A refused port shows its warning and leaves the "*", which
                    // cancels the close; the remaining tabs are still saved.
                    foreach (TabPage gpage in tabControl1.TabPages)
                    {
                        if (gpage.Text.Contains("*"))
                        {
                            this.tabControl1.SelectedTab = gpage;
                            CloseToolStripMenuItem_Click(null, null);
                            if (gpage.Text.Contains("*"))
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves each tab with "*" in turn by selecting it and calling the save routine with a null
        /// sender, then reselects the tab that was selected before. Tabs stay open. A tab whose
        /// port is refused keeps its "*" after its warning, and the other tabs are still saved.
        /// </summary>
        private void SaveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool unsavedChanges = false;
            foreach (TabPage gpage in tabControl1.TabPages)
            {
                if (gpage.Text.Contains("*"))
                {
                    unsavedChanges = true;
                    break;
                }
            }
            TabPage oldSelectedTab = tabControl1.SelectedTab;
            if (unsavedChanges)
            {
                foreach (TabPage gpage in tabControl1.TabPages)
                {
                    if (gpage.Text.Contains("*"))
                    {
                        this.tabControl1.SelectedTab = gpage;
                        CloseToolStripMenuItem_Click(null, null);
                    }
                }
            }
            tabControl1.SelectedTab = oldSelectedTab;
        }

        /// <summary>
        /// Saves only the selected tab, and only when it carries "*"; the selection is set back
        /// afterwards.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage oldSelectedTab = tabControl1.SelectedTab;
            if (tabControl1.SelectedTab != null && tabControl1.SelectedTab.Text.Contains("*"))
            {
                CloseToolStripMenuItem_Click(null, null);
            }
            tabControl1.SelectedTab = oldSelectedTab;
        }

        /// <summary>
        /// Shown is raised once, when the form is first displayed, so this warning appears once per
        /// run.
        /// </summary>
        private void SeeTecAdministration_Shown(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Resource1.Startup_Warning, Resource1.Common_Caption_Warn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Goes through FormClosing like Quit does, so unsaved tabs are handled the same way.
        /// </summary>
        private void PanelClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PanelMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Offset from the pressed point back to panel2's origin, stored negated so that adding it
        /// to the mouse position gives the new form location.
        /// </summary>
        Point MouseDownOffset = new Point();
        private void Panel2_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownOffset = new Point(-e.X, -e.Y);
        }

        /// <summary>
        /// While the left button is held, the form follows the mouse. Example: pressed at (40,10)
        /// in panel2, with the mouse now at screen (500,300), Location becomes (460,290).
        /// </summary>
        private void Panel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point mousePos = Control.MousePosition;
                mousePos.Offset(MouseDownOffset.X, MouseDownOffset.Y);
                Location = mousePos;
            }
        }

        private void Panel3_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        /// <summary>
        /// Pops up the config panel menu at the cursor, converting the screen cursor position into
        /// panelMenu's client coordinates.
        /// </summary>
        private void PanelMenu_Click(object sender, EventArgs e)
        {
            ContextMenuStripConfigPanel.Show(this.panelMenu, this.panelMenu.PointToClient(System.Windows.Forms.Cursor.Position));      
        }
        

        /// <summary>
        /// Designer layout and event wiring. fileToolStripMenuItem and its Save, Save All, Language
        /// and Quit items are created here but attached to no strip; the Load handler adds them to
        /// ContextMenuStripConfigPanel. The resources applied here follow the UI culture the
        /// constructor set before calling this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeeTecAdministration));
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeView = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.schließenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelSeeTecLogo = new System.Windows.Forms.Panel();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.panelMinimize = new System.Windows.Forms.Panel();
            this.panelClose = new System.Windows.Forms.Panel();
            this.ContextMenuStripConfigPanel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.BackColor = System.Drawing.Color.FromArgb(75, 78, 85);
            this.treeView.HideSelection = false;
            this.treeView.ForeColor = System.Drawing.Color.Silver;
            this.treeView.Name = "treeView";
            this.treeView.ShowPlusMinus = false;
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.schließenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // schließenToolStripMenuItem
            // 
            this.schließenToolStripMenuItem.BackgroundImage = global::AdministrationTool.Properties.Resources.transparent;
            resources.ApplyResources(this.schließenToolStripMenuItem, "schließenToolStripMenuItem");
            this.schließenToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.schließenToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.schließenToolStripMenuItem.Name = "schließenToolStripMenuItem";
            this.schließenToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1_SelectionChanged);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Selected);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(28, 81, 156);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panelSeeTecLogo);
            this.panel2.Controls.Add(this.panelMenu);
            this.panel2.Controls.Add(this.panelMinimize);
            this.panel2.Controls.Add(this.panelClose);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseDown);
            this.panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel2_MouseMove);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panel3.BackgroundImage = global::AdministrationTool.Properties.Resources.Home;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel3.Click += new System.EventHandler(this.Panel3_Click);
            // 
            // panelSeeTecLogo
            // 
            this.panelSeeTecLogo.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panelSeeTecLogo.BackgroundImage = global::AdministrationTool.Properties.Resources.Logo;
            resources.ApplyResources(this.panelSeeTecLogo, "panelSeeTecLogo");
            this.panelSeeTecLogo.Name = "panelSeeTecLogo";
            // 
            // panelMenu
            // 
            resources.ApplyResources(this.panelMenu, "panelMenu");
            this.panelMenu.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panelMenu.BackgroundImage = global::AdministrationTool.Properties.Resources.config_unmarked;
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Click += new System.EventHandler(this.PanelMenu_Click);
            // 
            // panelMinimize
            // 
            this.panelMinimize.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panelMinimize.BackgroundImage = global::AdministrationTool.Properties.Resources.minimaze;
            resources.ApplyResources(this.panelMinimize, "panelMinimize");
            this.panelMinimize.Name = "panelMinimize";
            this.panelMinimize.Click += new System.EventHandler(this.PanelMinimize_Click);
            // 
            // panelClose
            // 
            this.panelClose.BackColor = System.Drawing.Color.FromArgb(35, 38, 40);
            this.panelClose.BackgroundImage = global::AdministrationTool.Properties.Resources.closebutton;
            resources.ApplyResources(this.panelClose, "panelClose");
            this.panelClose.Name = "panelClose";
            this.panelClose.Click += new System.EventHandler(this.PanelClose_Click);
            // 
            // ContextMenuStripConfigPanel
            // 
            resources.ApplyResources(this.ContextMenuStripConfigPanel, "ContextMenuStripConfigPanel");
            this.ContextMenuStripConfigPanel.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.ContextMenuStripConfigPanel.Name = "contextMenuStripConfigPanel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.BackgroundImage = global::AdministrationTool.Properties.Resources.transparent;
            this.fileToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.saveToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            resources.ApplyResources(this.saveAllToolStripMenuItem, "saveAllToolStripMenuItem");
            this.saveAllToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.saveAllToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.SaveAllToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.languageToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.LanguageToolStripMenuItem_Click);
            // 
            // quitToolStripMenuItem
            // 
            resources.ApplyResources(this.quitToolStripMenuItem, "quitToolStripMenuItem");
            this.quitToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            this.quitToolStripMenuItem.ForeColor = System.Drawing.Color.Silver;
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.BeendenToolStripMenuItem_Click);
            // 
            // SeeTecAdministration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(60, 64, 69);
            resources.ApplyResources(this, "$this");

            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.mainMenuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "SeeTecAdministration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SeeTecAdministration_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SeeTecAdministration_FormClosed);
            this.Load += new System.EventHandler(this.SeeTecAdministration_Load);
            this.Shown += new System.EventHandler(this.SeeTecAdministration_Shown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Adjusts the parameters used each time the window handle is created. The bits of 0xC00000
        /// are cleared from the style the base Form computes, and all other parameters pass through
        /// unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style & ~0xC00000;
                return cp;
            }
        }

        /// <summary>
        /// Disposes the components container, which holds both context menus, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the File item to the config panel menu once the form loads. Any exception is
        /// ignored, and the menu then stays without that item.
        /// </summary>
        private void SeeTecAdministration_Load(object sender, EventArgs e)
        {
            try
            {
                this.ContextMenuStripConfigPanel.Items.Add(this.fileToolStripMenuItem);
            }
            catch
            {

            }
        }
    }
}
