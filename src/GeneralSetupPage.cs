/*
 * Builds a panel with three groups: a hostname and port pair, a read-only text box mirroring the
 * address chosen in a drop-down, and a masked password field. The host fills the drop-down through
 * SetIPAddresses and the hostname and port through SetHostnameAndPort, and both paths run the same
 * change handlers as user edits. Each text handler validates its own control (non-empty text, or a
 * port from 1 to 65535), marks a failure in red and returns early, raising the page's change event
 * only on success. A selection change in the drop-down copies the item into the read-only box and
 * raises that event without any check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SeeTec.Base;
using System.ComponentModel;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Class for define general setup page
    /// </summary>
    public class GeneralSetupPage : UserControl
    {
        /// <summary>
        /// Container for components that need disposal; Dispose releases it only when it exists and
        /// disposing is true.
        /// </summary>
        private IContainer components;
        public TextBox hostnameTextBox;
        private Label portLabel;
        private Label hostnameLabel;
        private ComboBox comboBox1;
        /// <summary>
        /// Read-only mirror of the drop-down's selected item, filled only by
        /// ComboBox1_SelectedValueChanged.
        /// </summary>
        public TextBox IPHostnameTextBox;
        private Label label2;
        private Label hostnameCommunicationlabel;
        public TextBox portTextBox;
        private Label warningPortLabel;
        private Label networkPasswordLabel;
        public TextBox tbNetworkPass;
        public GroupBox serverCommunicationsgroupBox;
        public GroupBox networkPasswordGroupBox;
        public GroupBox entityManagerGroupBox;

        /// <summary>
        /// Carries no arguments, so a handler must re-read the public controls to learn what
        /// changed.
        /// </summary>
        public delegate void GeneralSetupPageChanged();
        public event GeneralSetupPageChanged OnGeneralSetupPageChangedHandler;

        public GeneralSetupPage()
        {
            // Must run first because it creates the controls configured below.
            InitializeComponent();
            hostnameLabel.Text = Resource1.ServerWithColon;
            hostnameCommunicationlabel.Text = Resource1.ServerWithColon;
            portLabel.Text = Resource1.PortWithColon;
            networkPasswordLabel.Text = Resource1.PasswordWithColon;
            // Masks typed characters on screen; the Text property still returns the plain text.
            tbNetworkPass.UseSystemPasswordChar = true;

            EnvironmentUtils.GetInstallationDirectory();
        }

        #region Public Methods

        /// <summary>
        /// Appends every address without clearing earlier items, so passing the same list twice
        /// shows each address twice, and a null list throws when enumerated. On a non-empty list,
        /// selecting index 0 fires SelectedValueChanged if the selection actually changes, which
        /// fills the mirror box and raises the page event; an empty list leaves both untouched.
        /// </summary>
        public void SetIPAddresses(List<string> IPAddressList)
        {
            foreach (var ipAddress in IPAddressList)
            {
                comboBox1.Items.Add(ipAddress);
            }

            if (IPAddressList.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
            }
        }

        public void SetHostnameAndPort(string host, int port)
        {
            // A null or empty host falls back to "localhost", so the hostname box never receives
            // empty text from here.
            if (string.IsNullOrEmpty(host))
            {
                hostnameTextBox.Text = "localhost";
            }
            else
            {
                hostnameTextBox.Text = host;
            }
            // Assigning Text runs PortTextBox_TextChanged when the value differs, so a port of 0
            // shows the red box and warning, while a valid host and port can raise the page event
            // twice, once per box.
            portTextBox.Text = port.ToString();
        }

        #endregion Public Methods

        #region Events

        private void ComboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            // The as cast yields null for a sender that is not a ComboBox, which skips the copy
            // but still raises the event.
            var combobox = sender as ComboBox;
            if (combobox != null)
            {
                // Convert.ToString turns a null SelectedItem into an empty string, so clearing the
                // selection empties the mirror box instead of throwing.
                IPHostnameTextBox.Text = Convert.ToString(combobox.SelectedItem);
            }

            // Raised on every selection change, with no check of the chosen address.
            if (OnGeneralSetupPageChangedHandler != null)
            {
                OnGeneralSetupPageChangedHandler();
            }
        }

        private void HostnameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only empty text is rejected; whitespace such as " " counts as a hostname and raises
            // the event.
            if (String.IsNullOrEmpty(hostnameTextBox.Text))
            {
                hostnameTextBox.BackColor = System.Drawing.Color.Red;
                return;
            }
            else
            {
                hostnameTextBox.BackColor = System.Drawing.Color.Empty;
            }
            if (OnGeneralSetupPageChangedHandler != null)
            {
                OnGeneralSetupPageChangedHandler();
            }
        }

        private void PortTextBox_TextChanged(object sender, EventArgs e)
        {
            double portValue;
            // Same integer-style parse and inclusive 1 to 65535 range as the core service ports:
            // "443" passes, while "0", "70000" or "44.3" turns the box red and shows the warning.
            if (!double.TryParse(portTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue))
            {
                portTextBox.BackColor = System.Drawing.Color.Red;
                warningPortLabel.Visible = true;
                return;
            }

            if (portValue > 65535 || portValue < 1)
            {
                portTextBox.BackColor = System.Drawing.Color.Red;
                warningPortLabel.Visible = true;
                return;
            }
            else
            {
                // Color.Empty removes the red override and hiding the label clears the warning, so
                // a corrected value looks unflagged again.
                portTextBox.BackColor = System.Drawing.Color.Empty;
                warningPortLabel.Visible = false;
            }

            if (OnGeneralSetupPageChangedHandler != null)
            {
                OnGeneralSetupPageChangedHandler();
            }
        }

        private void NetworkPassTextBox_TextChanged(object sender, EventArgs e)
        {
            // An empty password turns the box red and skips the event; any non-empty text, however
            // short, is accepted.
            if (string.IsNullOrEmpty(tbNetworkPass.Text))
            {
                tbNetworkPass.BackColor = System.Drawing.Color.Red;
                return;
            }
            else
            {
                tbNetworkPass.BackColor = System.Drawing.Color.Empty;
            }

            if (OnGeneralSetupPageChangedHandler != null)
            {
                OnGeneralSetupPageChangedHandler();
            }
        }

        #endregion Events

        #region Component Designer generated code

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not from a finalizer, and
            // only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSetupPage));
            entityManagerGroupBox = new System.Windows.Forms.GroupBox();
            warningPortLabel = new System.Windows.Forms.Label();
            portTextBox = new System.Windows.Forms.TextBox();
            hostnameTextBox = new System.Windows.Forms.TextBox();
            portLabel = new System.Windows.Forms.Label();
            hostnameLabel = new System.Windows.Forms.Label();
            comboBox1 = new System.Windows.Forms.ComboBox();
            IPHostnameTextBox = new System.Windows.Forms.TextBox();
            serverCommunicationsgroupBox = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            hostnameCommunicationlabel = new System.Windows.Forms.Label();
            tbNetworkPass = new System.Windows.Forms.TextBox();
            networkPasswordGroupBox = new System.Windows.Forms.GroupBox();
            networkPasswordLabel = new System.Windows.Forms.Label();
            entityManagerGroupBox.SuspendLayout();
            serverCommunicationsgroupBox.SuspendLayout();
            networkPasswordGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // entityManagerGroupBox
            // 
            resources.ApplyResources(entityManagerGroupBox, "entityManagerGroupBox");
            entityManagerGroupBox.Controls.Add(warningPortLabel);
            entityManagerGroupBox.Controls.Add(portTextBox);
            entityManagerGroupBox.Controls.Add(hostnameTextBox);
            entityManagerGroupBox.Controls.Add(portLabel);
            entityManagerGroupBox.Controls.Add(hostnameLabel);
            entityManagerGroupBox.ForeColor = System.Drawing.Color.Silver;
            entityManagerGroupBox.Name = "entityManagerGroupBox";
            entityManagerGroupBox.TabStop = false;
            // 
            // warningPortLabel
            // 
            resources.ApplyResources(warningPortLabel, "warningPortLabel");
            warningPortLabel.ForeColor = System.Drawing.Color.FromArgb(237, 128, 43);
            warningPortLabel.Name = "warningPortLabel";
            // 
            // portTextBox
            // 
            resources.ApplyResources(portTextBox, "portTextBox");
            portTextBox.Name = "portTextBox";
            portTextBox.TextChanged += new System.EventHandler(this.PortTextBox_TextChanged);
            // 
            // hostnameTextBox
            // 
            resources.ApplyResources(hostnameTextBox, "hostnameTextBox");
            hostnameTextBox.Name = "hostnameTextBox";
            hostnameTextBox.TextChanged += new System.EventHandler(this.HostnameTextBox_TextChanged);
            // 
            // portLabel
            // 
            resources.ApplyResources(portLabel, "portLabel");
            portLabel.Name = "portLabel";
            // 
            // hostnameLabel
            // 
            resources.ApplyResources(hostnameLabel, "hostnameLabel");
            hostnameLabel.Name = "hostnameLabel";
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            resources.ApplyResources(comboBox1, "comboBox1");
            comboBox1.Name = "comboBox1";
            comboBox1.SelectedValueChanged += new System.EventHandler(this.ComboBox1_SelectedValueChanged);
            // 
            // IPHostnameTextBox
            // 
            resources.ApplyResources(IPHostnameTextBox, "IPHostnameTextBox");
            IPHostnameTextBox.Name = "IPHostnameTextBox";
            IPHostnameTextBox.ReadOnly = true;
            // 
            // serverCommunicationsgroupBox
            // 
            resources.ApplyResources(serverCommunicationsgroupBox, "serverCommunicationsgroupBox");
            serverCommunicationsgroupBox.Controls.Add(label2);
            serverCommunicationsgroupBox.Controls.Add(hostnameCommunicationlabel);
            serverCommunicationsgroupBox.Controls.Add(IPHostnameTextBox);
            serverCommunicationsgroupBox.Controls.Add(comboBox1);
            serverCommunicationsgroupBox.ForeColor = System.Drawing.Color.Silver;
            serverCommunicationsgroupBox.Name = "serverCommunicationsgroupBox";
            serverCommunicationsgroupBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // hostnameCommunicationlabel
            // 
            resources.ApplyResources(hostnameCommunicationlabel, "hostnameCommunicationlabel");
            hostnameCommunicationlabel.Name = "hostnameCommunicationlabel";
            // 
            // tbNetworkPass
            // 
            resources.ApplyResources(tbNetworkPass, "tbNetworkPass");
            tbNetworkPass.Name = "tbNetworkPass";
            tbNetworkPass.TextChanged += new System.EventHandler(this.NetworkPassTextBox_TextChanged);
            // 
            // networkPasswordGroupBox
            // 
            resources.ApplyResources(networkPasswordGroupBox, "networkPasswordGroupBox");
            networkPasswordGroupBox.Controls.Add(networkPasswordLabel);
            networkPasswordGroupBox.Controls.Add(tbNetworkPass);
            networkPasswordGroupBox.ForeColor = System.Drawing.Color.Silver;
            networkPasswordGroupBox.Name = "networkPasswordGroupBox";
            networkPasswordGroupBox.TabStop = false;
            // 
            // networkPasswordLabel
            // 
            resources.ApplyResources(networkPasswordLabel, "networkPasswordLabel");
            networkPasswordLabel.Name = "networkPasswordLabel";
            // 
            // GeneralSetupPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(75, 78, 85);
            this.Controls.Add(networkPasswordGroupBox);
            this.Controls.Add(serverCommunicationsgroupBox);
            this.Controls.Add(entityManagerGroupBox);
            this.ForeColor = System.Drawing.Color.Silver;
            this.Name = "GeneralSetupPage";
            entityManagerGroupBox.ResumeLayout(false);
            entityManagerGroupBox.PerformLayout();
            serverCommunicationsgroupBox.ResumeLayout(false);
            serverCommunicationsgroupBox.PerformLayout();
            networkPasswordGroupBox.ResumeLayout(false);
            networkPasswordGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
