/*
 * Holds the OPC port field of a settings page and checks every edit of it. A value that is not a
 * whole number from 1 to 65535 turns the box red and shows the warning. A valid port clears both
 * and raises OnOPCServiceSetupPageChangedHandler for the host.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Class for define OPC service setup page
    /// </summary>
    public class OPCPage : UserControl
    {
        private GroupBox opcGroupBox;
        private Label portLabel;
        private Label warningPortLabel;
        /// <summary>
        /// Public so the host can read or set the port; setting a different Text runs the same
        /// check.
        /// </summary>
        public TextBox opcPortTextBox;

        public delegate void OPCServiceSetupPageChanged();
        public event OPCServiceSetupPageChanged OnOPCServiceSetupPageChangedHandler;

        public OPCPage()
        {
            InitializeComponent();
            opcGroupBox.Text = Resource1.OPC_Service;
            portLabel.Text = Resource1.PortWithColon;
            warningPortLabel.Text = Resource1.Warning_Port;
        }

        #region Events

        /// <summary>
        /// Only a port from 1 to 65535 clears the red marking and the warning and notifies the
        /// host form.
        /// </summary>
        private void OpcPortTextBox_TextChanged(object sender, EventArgs e)
        {
            double portValue;
            // NumberStyles.Integer allows only a sign and surrounding white space, so "80.5" and
            // an empty box fail; "-3" parses but is below 1.
            if (!double.TryParse(opcPortTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue) || portValue > 65535 || portValue < 1)
            {
                opcPortTextBox.BackColor = Color.Red;
                warningPortLabel.Visible = true;
                // An invalid port raises no event, so the host is notified only of valid values.
                return;
            }

            opcPortTextBox.BackColor = Color.Empty;
            warningPortLabel.Visible = false;
            if (OnOPCServiceSetupPageChangedHandler != null)
            {
                OnOPCServiceSetupPageChangedHandler();
            }
        }

        #endregion Events

        #region Component Designer generated code

        private void InitializeComponent()
        {
            opcGroupBox = new GroupBox();
            portLabel = new Label();
            opcPortTextBox = new TextBox();
            warningPortLabel = new Label();
            opcGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // opcGroupBox
            // 
            opcGroupBox.Controls.Add(portLabel);
            opcGroupBox.Controls.Add(opcPortTextBox);
            opcGroupBox.Controls.Add(warningPortLabel);
            opcGroupBox.ForeColor = Color.Silver;
            opcGroupBox.Location = new Point(10, 10);
            opcGroupBox.Name = "opcGroupBox";
            opcGroupBox.Size = new Size(560, 80);
            opcGroupBox.TabStop = false;
            // 
            // portLabel
            // 
            portLabel.Location = new Point(15, 33);
            portLabel.Name = "portLabel";
            portLabel.Size = new Size(100, 20);
            // 
            // opcPortTextBox
            // 
            opcPortTextBox.Location = new Point(120, 30);
            opcPortTextBox.Name = "opcPortTextBox";
            opcPortTextBox.Size = new Size(80, 20);
            opcPortTextBox.TextChanged += new EventHandler(this.OpcPortTextBox_TextChanged);
            // 
            // warningPortLabel
            // 
            warningPortLabel.ForeColor = Color.FromArgb(237, 128, 43);
            warningPortLabel.Location = new Point(210, 33);
            warningPortLabel.Name = "warningPortLabel";
            warningPortLabel.Size = new Size(340, 20);
            warningPortLabel.Visible = false;
            // 
            // OPCPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(75, 78, 85);
            this.Controls.Add(opcGroupBox);
            this.ForeColor = Color.Silver;
            this.Name = "OPCPage";
            this.Size = new Size(600, 400);
            opcGroupBox.ResumeLayout(false);
            opcGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
