/*
 * Drives the main administration form end to end against a fresh copy of the installation
 * directory, so every test starts from the same configuration files. Tests open the form through
 * the helpers, which answer the startup message box, reach private controls and handlers by name
 * through reflection, and click the tree to open a service tab. Edits mark their tab with an
 * asterisk, and saving, Save All or closing writes the service XML files, which the tests read
 * back as text. Modal prompts are answered in order, and each is compared as a "Caption: message"
 * string.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using AdministratonTool;
using Xunit;

namespace AdministrationTool.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Reset runs before every test: it recopies
        /// the installation, deletes the settings file and sets the invariant culture, so every
        /// test starts from the same files and formatting.
        /// </summary>
        public MainFormTests()
        {
            Installation.Reset();
        }

        [Fact]
        public void StartShowsEveryServiceOfTheInstallationAndTheGeneralValues()
        {
            // OpenMainForm expects exactly one modal window at startup and answers it with OK; a
            // missing or extra window fails the test.
            SeeTecAdministration form = Ui.OpenMainForm();

            // The keys are compared in order: general first, then one node for each service whose
            // configuration file exists in the copy.
            Assert.Equal(new[] { "general", "db", "mds", "opc", "css" }, Ui.Field<TreeView>(form, "treeView").Nodes.Cast<TreeNode>().Select(n => n.Name));
            GeneralSetupPage page = Ui.Field<GeneralSetupPage>(form, "generalPage");
            Assert.Equal("Automatic", page.IPHostnameTextBox.Text);
            Assert.Equal("60000", page.portTextBox.Text);
            Assert.Equal("NetPass2026", page.tbNetworkPass.Text);
            Assert.False(page.entityManagerGroupBox.Visible);
            // Showing the form writes a start line to the log in the installation's log folder,
            // and the whole file is read as text.
            Assert.Contains("Start Examplesoft Administration", File.ReadAllText(Path.Combine(Installation.Root, "log", "AdminTool.log")));
            form.Dispose();
        }

        [Theory]
        [InlineData("Database.xml", "db")]
        [InlineData("MDS.xml", "mds")]
        [InlineData("OPC.xml", "opc")]
        [InlineData("EntityManager.xml", "css")]
        public void ServiceWithoutItsFileHasNoNode(string file, string node)
        {
            // Deleting one configuration file before the form is built drops only its node, so
            // five nodes become four; for example, without EntityManager.xml there is no css node.
            File.Delete(Path.Combine(Installation.Root, "conf", file));
            // The form is built but not shown, so no startup window has to be answered; the tree
            // is already filled once construction ends.
            SeeTecAdministration form = new SeeTecAdministration();

            TreeNodeCollection nodes = Ui.Field<TreeView>(form, "treeView").Nodes;
            Assert.False(nodes.ContainsKey(node));
            Assert.Equal(4, nodes.Count);
            form.Dispose();
        }

        [Fact]
        public void TitleBarMinimizesAndDragsTheWindow()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            // The mouse-down at client point (10, 5) records the grab offset, and the move handler
            // places the window at the cursor minus that offset: (410, 305) - (10, 5) = (400,
            // 300).
            Ui.Call(form, "Panel2_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
            Cursor.Position = new Point(410, 305);
            Ui.Call(form, "Panel2_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 12, 7, 0));
            Assert.Equal(new Point(400, 300), form.Location);
            form.Dispose();

            // Xvfb has no window manager to iconify a shown window: the state is read before it is shown.
            form = new SeeTecAdministration();
            Ui.Call(form, "PanelMinimize_Click", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
        }

        [Fact]
        public void CoreServicePortsAcceptOnlyOneTo65535()
        {
            // The page is hosted alone in a plain form, so it is tested without the main form; its
            // change event counts accepted edits.
            CoreServiceSetupPage page = Ui.Host(new CoreServiceSetupPage());
            int changes = 0;
            page.OnCoreServiceSetupPageChangedHandler += () => changes++;
            TextBox box = Ui.Field<TextBox>(page, "eventManagerPortTextBox");
            Label warning = Ui.Field<Label>(page, "warningLabelEvent");

            // 65536 is one past the range, so the box turns red, the warning shows and no change
            // is reported; 65535, the top of the range, clears both and reports exactly one
            // change.
            box.Text = "65536";
            Assert.True(box.BackColor == Color.Red && warning.Visible);
            Assert.Equal(0, changes);
            box.Text = "65535";
            Assert.True(box.BackColor != Color.Red && !warning.Visible);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void TheTabMenuOpensOnAHeaderOnlyAndCloseWithYesSavesAndRemovesTheTab()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            TabPage tab = Ui.OpenTab(form, "opc");
            TabControl tabs = Ui.Field<TabControl>(form, "tabControl1");
            ContextMenuStrip menu = Ui.Field<ContextMenuStrip>(form, "contextMenuStrip1");
            OPCPage page = Ui.Field<OPCPage>(form, "opcPage");
            page.opcPortTextBox.Text = "4840";
            form.ActiveControl = page.opcPortTextBox;

            // Point (100, 200) lies in the page body rather than on a tab header, so the menu's
            // opening is cancelled and it stays hidden.
            Cursor.Position = tabs.PointToScreen(new Point(100, 200));
            menu.Show(Cursor.Position);
            Assert.False(menu.Visible);
            // A point five pixels inside the selected tab's header rectangle counts as a header
            // hit, so the menu stays open.
            Rectangle header = tabs.GetTabRect(tabs.SelectedIndex);
            Cursor.Position = tabs.PointToScreen(new Point(header.X + 5, header.Y + 5));
            menu.Show(Cursor.Position);
            Assert.True(menu.Visible);
            // The first menu item closes the tab; answering Yes saves the OPC page before the tab
            // is removed, as the port now in OPC.xml shows.
            Ui.Answer(() => menu.Items[0].PerformClick(), f => DialogResult.Yes);

            Assert.DoesNotContain(tab, tabs.TabPages.Cast<TabPage>());
            Assert.Contains("<OPCPort>4840</OPCPort>", Installation.Conf("OPC.xml"));
            form.Dispose();
        }

        [Fact]
        public void SavingTheGeneralPageWritesEveryServiceFileAndANewStartShowsIt()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            GeneralSetupPage page = Ui.Field<GeneralSetupPage>(form, "generalPage");
            ComboBox addresses = Ui.Field<ComboBox>(page, "comboBox1");
            // The last entry of the address list is chosen, and whatever it puts into the address
            // box must reappear in EntityManager.xml and after a new start.
            addresses.SelectedIndex = addresses.Items.Count - 1;
            string address = page.IPHostnameTextBox.Text;
            page.portTextBox.Text = "61000";
            page.hostnameTextBox.Text = "vmshost";
            page.tbNetworkPass.Text = "NewNetPass";
            TabPage tab = Ui.Field<TabControl>(form, "tabControl1").SelectedTab;
            // Any accepted edit appends an asterisk to the tab title, and a successful save
            // removes it.
            Assert.EndsWith("*", tab.Text);

            Ui.Save(form);

            Assert.DoesNotContain("*", tab.Text);
            // A single save of the general page spreads over several files: the address and port
            // go to EntityManager.xml, the host to MDS.xml and OPC.xml, and the port to CM.xml as
            // EntMgrPort and to OPC.xml as CoreServicePort.
            Assert.Contains("<ServerAddress>" + address + "</ServerAddress>", Installation.Conf("EntityManager.xml"));
            Assert.Contains("<Serverport>61000</Serverport>", Installation.Conf("EntityManager.xml"));
            Assert.Contains("<EntMgrHost>vmshost</EntMgrHost>", Installation.Conf("MDS.xml"));
            Assert.Contains("<EntMgrPort>61000</EntMgrPort>", Installation.Conf("CM.xml"));
            Assert.Contains("<CoreServiceHost>vmshost</CoreServiceHost>", Installation.Conf("OPC.xml"));
            Assert.Contains("<CoreServicePort>61000</CoreServicePort>", Installation.Conf("OPC.xml"));
            form.Dispose();

            // A new form, built but not shown, reads the values back from the files, which proves
            // they were written to disk and not only held by the old form.
            page = Ui.Field<GeneralSetupPage>(new SeeTecAdministration(), "generalPage");
            Assert.Equal(address, page.IPHostnameTextBox.Text);
            Assert.Equal("61000", page.portTextBox.Text);
            Assert.Equal("NewNetPass", page.tbNetworkPass.Text);
        }

        [Fact]
        public void AWrongPortIsMarkedAndClosingWithNoPutsTheSavedValuesBack()
        {
            Installation.EditConf("EntityManager.xml", "<IsCSS>true", "<IsCSS>false");
            Installation.EditConf("EntityManager.xml", "<ServerAddress />", "<ServerAddress>vmsserver</ServerAddress>");
            SeeTecAdministration form = Ui.OpenMainForm();
            GeneralSetupPage page = Ui.Field<GeneralSetupPage>(form, "generalPage");
            TabControl tabs = Ui.Field<TabControl>(form, "tabControl1");
            // Both the out-of-range 0 and the non-numeric abc turn the port red and show the
            // warning, but neither adds the asterisk, because only valid edits mark the tab.
            foreach (string wrong in new[] { "0", "abc" })
            {
                page.portTextBox.Text = wrong;
                Assert.Equal(Color.Red, page.portTextBox.BackColor);
                Assert.True(Ui.Field<Label>(page, "warningPortLabel").Visible);
                Assert.DoesNotContain("*", tabs.SelectedTab.Text);
            }
            page.portTextBox.Text = "61000";
            page.hostnameTextBox.Text = "vmshost";
            page.tbNetworkPass.Text = "Discarded";
            Assert.EndsWith("*", tabs.SelectedTab.Text);

            // Answering No to Close from the menu writes nothing: the fields return to the saved
            // 60000, localhost and the saved password, every tab is gone, and the file still holds
            // 60000.
            Ui.Answer(() => Ui.Call(form, "CloseToolStripMenuItem_Click", form, EventArgs.Empty), f => DialogResult.No);

            Assert.Equal("60000", page.portTextBox.Text);
            Assert.Equal("localhost", page.hostnameTextBox.Text);
            Assert.Equal("NetPass2026", page.tbNetworkPass.Text);
            Assert.Empty(tabs.TabPages);
            Assert.Contains("<Serverport>60000</Serverport>", Installation.Conf("EntityManager.xml"));
            form.Dispose();
        }

        [Fact]
        public void APortThatIsNoWholeNumberIsRefusedAndNothingOfItsTabIsWritten()
        {
            Installation.EditConf("EntityManager.xml", "<IsCSS>true", "<IsCSS>false");
            SeeTecAdministration form = Ui.OpenMainForm();
            GeneralSetupPage general = Ui.Field<GeneralSetupPage>(form, "generalPage");
            // The general port is left as abc, which does not mark its tab; saving the MDS tab
            // afterwards still writes MDS.xml with the zone removed and EntMgrPort still 60000, so
            // the invalid general value reaches no other file.
            general.portTextBox.Text = "abc";
            Ui.OpenTab(form, "mds");
            MultimediaDatabasePage mdsPage = Ui.Field<MultimediaDatabasePage>(form, "mdsPage");
            Ui.Field<ListView>(mdsPage, "zoneListView").Items[1].Selected = true;
            Ui.Answer(() => Ui.Field<Button>(mdsPage, "removeZoneButton").PerformClick(), f => DialogResult.Yes);
            Ui.Save(form);
            Assert.DoesNotContain("/tmp/zone2", Installation.Conf("MDS.xml"));
            Assert.Contains("<EntMgrPort>60000</EntMgrPort>", Installation.Conf("MDS.xml"));

            TabPage opc = Ui.OpenTab(form, "opc");
            OPCPage opcPage = Ui.Field<OPCPage>(form, "opcPage");
            opcPage.opcPortTextBox.Text = "4840";
            // 4840 is valid and marks the tab, then 48x0 is not a whole number: the save is
            // refused with one error, the tab keeps its asterisk and OPC.xml keeps 4841.
            opcPage.opcPortTextBox.Text = "48x0";
            Assert.Equal(new[] { "Error: Enter a port from 1 to 65535." }, Ui.Answer(() => Ui.Save(form), f => DialogResult.OK));
            Assert.EndsWith("*", opc.Text);
            Assert.Contains("<OPCPort>4841</OPCPort>", Installation.Conf("OPC.xml"));

            Ui.OpenTab(form, "general");
            general.hostnameTextBox.Text = "vmshost";
            // Closing asks once; after Yes, each of the two invalid ports (general and OPC) raises
            // its own error, the close is cancelled and the form stays visible, and CM.xml keeps
            // localhost despite the edited host name.
            var seen = Ui.Answer(() => form.Close(), f => DialogResult.Yes, f => DialogResult.OK, f => DialogResult.OK);
            Assert.Equal(new[] { "Question: There are unsaved changes. Save them?", "Error: Enter a port from 1 to 65535.", "Error: Enter a port from 1 to 65535." }, seen);
            Assert.True(form.Visible);
            Assert.Contains("<EntMgrHost>localhost</EntMgrHost>", Installation.Conf("CM.xml"));
            form.Dispose();
        }

        [Fact]
        public void MdsPageListsTheZonesAndSavesThemBack()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            TabPage tab = Ui.OpenTab(form, "mds");
            MultimediaDatabasePage page = Ui.Field<MultimediaDatabasePage>(form, "mdsPage");
            // Zones are listed as path and size in whole GB, or Unlimited; the second zone is
            // removed after Yes and is missing from MDS.xml after the save, while the first zone
            // stays.
            Assert.Equal(new[] { "../data/zone1 10", "/tmp/zone2 Unlimited" }, Ui.Zones(page));

            Ui.Field<ListView>(page, "zoneListView").Items[1].Selected = true;
            Ui.Answer(() => Ui.Field<Button>(page, "removeZoneButton").PerformClick(), f => DialogResult.Yes);
            Assert.EndsWith("*", tab.Text);
            Ui.Save(form);

            Assert.Contains("../data/zone1", Installation.Conf("MDS.xml"));
            Assert.DoesNotContain("/tmp/zone2", Installation.Conf("MDS.xml"));
            form.Dispose();
        }

        [Fact]
        public void OpcPortIsCheckedMarkedAndSaved()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            TabPage tab = Ui.OpenTab(form, "opc");
            OPCPage page = Ui.Field<OPCPage>(form, "opcPage");

            // 70000 is above 65535, so the box turns red, the warning shows and there is no
            // asterisk; 4840 clears the warning and marks the tab.
            page.opcPortTextBox.Text = "70000";
            Assert.Equal(Color.Red, page.opcPortTextBox.BackColor);
            Assert.True(Ui.Field<Label>(page, "warningPortLabel").Visible);
            Assert.DoesNotContain("*", tab.Text);
            page.opcPortTextBox.Text = "4840";
            Assert.False(Ui.Field<Label>(page, "warningPortLabel").Visible);
            Assert.EndsWith("*", tab.Text);
            Ui.Save(form);

            Assert.Contains("<OPCPort>4840</OPCPort>", Installation.Conf("OPC.xml"));
            form.Dispose();
        }

        [Fact]
        public void CoreServiceMasterIsSavedIntoTheEntityManagerFile()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            Ui.OpenTab(form, "css");
            MasterCommunicationPage page = Ui.Field<MasterCommunicationPage>(form, "cssPage");
            // The css page's master host and port are saved into EntityManager.xml, and a new form
            // reads the port back from there.
            page.hostnameTextBox.Text = "master";
            page.portTextBox.Text = "60100";
            Ui.Save(form);
            form.Dispose();

            Assert.Contains("<CoreServiceHost>master</CoreServiceHost>", Installation.Conf("EntityManager.xml"));
            form = Ui.OpenMainForm();
            page = Ui.Field<MasterCommunicationPage>(form, "cssPage");
            Assert.Equal("60100", page.portTextBox.Text);

            Ui.OpenTab(form, "css");
            page.hostnameTextBox.Text = "other";
            // An empty port is refused with the same range error, and the file keeps the earlier
            // master host.
            page.portTextBox.Text = "";
            Assert.Equal(new[] { "Error: Enter a port from 1 to 65535." }, Ui.Answer(() => Ui.Save(form), f => DialogResult.OK));
            Assert.Contains("<CoreServiceHost>master</CoreServiceHost>", Installation.Conf("EntityManager.xml"));
            form.Dispose();
        }

        [Fact]
        public void DatabaseButtonsFollowTheEntityManagerAndTheCoreServiceHost()
        {
            // A listener on a port picked by the system is written into EntityManager.xml as
            // Serverport, so the configured entity manager accepts connections; while it listens,
            // backup, reload and restore are enabled.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Installation.EditConf("EntityManager.xml", "<Serverport>60000<", "<Serverport>" + ((IPEndPoint)listener.LocalEndpoint).Port + "<");
            Func<MaxDbSetupPage> open = () =>
            {
                SeeTecAdministration form = Ui.OpenMainForm();
                Ui.OpenTab(form, "db");
                return Ui.Field<MaxDbSetupPage>(form, "maxDBPage");
            };
            MaxDbSetupPage page = open();
            Assert.True(page.backupDBButton.Enabled && page.reloadButton.Enabled && page.restoreButton.Enabled);
            Assert.False(page.labelCSSWarning.Visible);

            // After Stop, connections to that port fail: backup and reload are disabled and only
            // restore stays enabled.
            listener.Stop();
            page = open();
            Assert.False(page.backupDBButton.Enabled || page.reloadButton.Enabled);
            Assert.True(page.restoreButton.Enabled);

            // Once a core service host is set, backup and restore are disabled and the warning
            // label shows.
            Installation.EditConf("EntityManager.xml", "<CoreServiceHost />", "<CoreServiceHost>master</CoreServiceHost>");
            page = open();
            Assert.False(page.backupDBButton.Enabled || page.restoreButton.Enabled);
            Assert.True(page.labelCSSWarning.Visible);
        }

        [Fact]
        public void SaveAllSavesEveryMarkedTab()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            // Two tabs are marked, general by its port and OPC by its port; Save All writes both
            // files and clears every asterisk.
            Ui.Field<GeneralSetupPage>(form, "generalPage").portTextBox.Text = "61000";
            Ui.OpenTab(form, "opc");
            Ui.Field<OPCPage>(form, "opcPage").opcPortTextBox.Text = "4840";

            Ui.Field<ToolStripMenuItem>(form, "saveAllToolStripMenuItem").PerformClick();

            Assert.Contains("<Serverport>61000</Serverport>", Installation.Conf("EntityManager.xml"));
            Assert.Contains("<OPCPort>4840</OPCPort>", Installation.Conf("OPC.xml"));
            Assert.All(Ui.Field<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>(), t => Assert.DoesNotContain("*", t.Text));
            form.Dispose();
        }

        [Fact]
        public void ClosingWithMarkedTabsAsksOnceSavesThemAndNamesTheRestart()
        {
            SeeTecAdministration form = Ui.OpenMainForm();
            Ui.Field<GeneralSetupPage>(form, "generalPage").portTextBox.Text = "61000";
            Ui.OpenTab(form, "opc");
            Ui.Field<OPCPage>(form, "opcPage").opcPortTextBox.Text = "4840";

            // Closing with two marked tabs shows a single question rather than one per tab,
            // followed by one restart notice, and both files are written.
            var seen = Ui.Answer(() => form.Close(), f => DialogResult.Yes, f => DialogResult.OK);

            Assert.Equal(new[] { "Question: There are unsaved changes. Save them?", "Information: The changes take effect when the services are restarted." }, seen);
            Assert.Contains("<Serverport>61000</Serverport>", Installation.Conf("EntityManager.xml"));
            Assert.Contains("<OPCPort>4840</OPCPort>", Installation.Conf("OPC.xml"));
        }
    }
}
