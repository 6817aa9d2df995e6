/*
 * A WinForms page for editing a server hostname and port, which marks invalid entries red and
 * raises a parameterless change event when an edit leaves the edited field valid.
 * SetHostnameAndPort writes both boxes, so it runs the same TextChanged validation and can raise
 * the event. The constructor must call InitializeComponent before setting label texts, because
 * that method creates the labels.
 */
namespace AdministrationTool
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class MasterCommunicationPage : UserControl
    {
        private IContainer components;
        public TextBox portTextBox;
        private Label portLabel;
        private GroupBox coreManagerGroupBox;
        private Label warningPortLabel;
        public TextBox hostnameTextBox;
        private Label hostnameLabel;
        /// <summary>
        /// Carries no arguments, so subscribers read the public text boxes for the new values.
        /// </summary>
        public event MasterCommunicationPageChanged OnMasterCommunicationPageChangedHandler;

        public MasterCommunicationPage()
        {
            this.InitializeComponent();
            this.hostnameLabel.Text = SeeTec.TextResources.Resource1.ServerWithColon;
            this.portLabel.Text = SeeTec.TextResources.Resource1.PortWithColon;
            this.warningPortLabel.Text = SeeTec.TextResources.Resource1.Warning_Port;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MasterCommunicationPage));
            this.portTextBox = new TextBox();
            this.portLabel = new Label();
            this.coreManagerGroupBox = new GroupBox();
            this.warningPortLabel = new Label();
            this.hostnameTextBox = new TextBox();
            this.hostnameLabel = new Label();
            this.coreManagerGroupBox.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.portTextBox, "portTextBox");
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.TextChanged += new EventHandler(this.PortTextBoxTextChanged);
            manager.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            manager.ApplyResources(this.coreManagerGroupBox, "coreManagerGroupBox");
            this.coreManagerGroupBox.Controls.Add(this.warningPortLabel);
            this.coreManagerGroupBox.Controls.Add(this.portTextBox);
            this.coreManagerGroupBox.Controls.Add(this.hostnameTextBox);
            this.coreManagerGroupBox.Controls.Add(this.portLabel);
            this.coreManagerGroupBox.Controls.Add(this.hostnameLabel);
            this.coreManagerGroupBox.ForeColor = Color.Silver;
            this.coreManagerGroupBox.Name = "coreManagerGroupBox";
            this.coreManagerGroupBox.TabStop = false;
            manager.ApplyResources(this.warningPortLabel, "warningPortLabel");
            this.warningPortLabel.ForeColor = Color.FromArgb(0xed, 0x80, 0x2b);
            this.warningPortLabel.Name = "warningPortLabel";
            manager.ApplyResources(this.hostnameTextBox, "hostnameTextBox");
            this.hostnameTextBox.Name = "hostnameTextBox";
            this.hostnameTextBox.TextChanged += new EventHandler(this.HostnameTextBoxTextChanged);
            manager.ApplyResources(this.hostnameLabel, "hostnameLabel");
            this.hostnameLabel.Name = "hostnameLabel";
            this.AutoScaleMode = AutoScaleMode.None;
            manager.ApplyResources(this, "$this");
            this.BackColor = Color.FromArgb(0x4b, 0x4e, 0x55);
            this.Controls.Add(this.coreManagerGroupBox);
            this.ForeColor = Color.Silver;
            base.Name = "MasterCommunicationPage";
            this.coreManagerGroupBox.ResumeLayout(false);
            this.coreManagerGroupBox.PerformLayout();
            base.ResumeLayout(false);
        }

        private void PortTextBoxTextChanged(object sender, EventArgs e)
        {
            double portValue;
            // NumberStyles.Integer rejects decimals such as "8.5", and parsing into a double means
            // an overlong number like "99999999999" still parses and is then caught by the range
            // check.
            if (!double.TryParse(this.portTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue))
            {
                this.portTextBox.BackColor = Color.Red;
                this.warningPortLabel.Visible = true;
            }
            else if ((portValue > 65535.0) || (portValue < 1.0))
            {
                this.portTextBox.BackColor = Color.Red;
                this.warningPortLabel.Visible = true;
            }
            else
            {
                this.portTextBox.BackColor = Color.Empty;
                this.warningPortLabel.Visible = false;
                if (this.OnMasterCommunicationPageChangedHandler != null)
                {
                    this.OnMasterCommunicationPageChangedHandler();
                }
            }
        }

        public void SetHostnameAndPort(string host, int? port)
        {
            this.hostnameTextBox.Text = host;
            // A null port becomes an empty string, which fails the parse and marks the port red.
            this.portTextBox.Text = port.ToString();
        }

        private void HostnameTextBoxTextChanged(object sender, EventArgs e)
        {
            // Only null or empty counts as invalid, so a host of only spaces passes.
            if (string.IsNullOrEmpty(this.hostnameTextBox.Text))
            {
                this.hostnameTextBox.BackColor = Color.Red;
            }
            else
            {
                this.hostnameTextBox.BackColor = Color.Empty;
                if (this.OnMasterCommunicationPageChangedHandler != null)
                {
                    this.OnMasterCommunicationPageChangedHandler();
                }
            }
        }

        public delegate void MasterCommunicationPageChanged();
    }
}
