/*
 * Builds a panel of three port fields, each in its own group box with a port label and a warning
 * label whose texts come from the resource class after the controls are created. Each field's
 * TextChanged handler parses the text as an integer-style number and checks that it lies between 1
 * and 65535. When it does not, the handler turns the box red and shows that field's warning;
 * otherwise it clears both and raises the page's change event. Invalid input never raises that
 * event, so a subscriber only hears about edits that leave the edited field in range, while the
 * other two fields may still be invalid at that moment.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Class for define core service setup page
    /// </summary>
    public class CoreServiceSetupPage : UserControl
    {
        /// <summary>
        /// Container for components that need disposal; Dispose releases it only when it exists and
        /// disposing is true.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Label eventPortLabel;
        private Label authPortLabel;
        private Label alarmPortLabel;
        private Label warningLabelEvent;
        private Label warningLabelAuth;
        private Label warningLabelAlarm;
        /// <summary>
        /// Public so code outside the page can read or preset the port text; assigning Text runs
        /// the same validation as typing whenever the value differs, because it raises TextChanged.
        /// </summary>
        public TextBox eventManagerPortTextBox;
        public TextBox authorizationManagerTextBox;
        public TextBox alarmManagerPortTextBox;

        /// <summary>
        /// Carries no arguments, so a handler must re-read the public text boxes to learn which
        /// port changed.
        /// </summary>
        public delegate void CoreServiceSetupPageChanged();
        public event CoreServiceSetupPageChanged OnCoreServiceSetupPageChangedHandler;

        public CoreServiceSetupPage()
        {
            // Must run first because it creates the labels assigned below; reordering would throw
            // a NullReferenceException.
            InitializeComponent();
            alarmPortLabel.Text = Resource1.PortWithColon;
            authPortLabel.Text = Resource1.PortWithColon;
            eventPortLabel.Text = Resource1.PortWithColon;
            // All three warnings share one message, so only the group that shows it tells the user
            // which field is wrong.
            warningLabelAlarm.Text = Resource1.Warning_Port;
            warningLabelAuth.Text = Resource1.Warning_Port;
            warningLabelEvent.Text = Resource1.Warning_Port;
        }

        #region Events

        private void EventManagerPortTextBox_TextChanged(object sender, EventArgs e)
        {
            double portValue;
            // NumberStyles.Integer accepts surrounding whitespace and a leading sign but no
            // decimal point or group separator, so "8080" and " +80 " parse while "80.5", "8,080"
            // and an empty box fail; parsing into double turns a long digit string such as
            // "99999999999" into a large value rather than an overflow failure, leaving the range
            // check below to reject it.
            if (!double.TryParse(eventManagerPortTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue))
            {
                eventManagerPortTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelEvent.Visible = true;
                return;
            }

            // Bounds are inclusive: 1 and 65535 pass, while 0 or a parsed "-5" turns the box red.
            if (portValue > 65535 || portValue < 1)
            {
                eventManagerPortTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelEvent.Visible = true;
                return;
            }
            else
            {
                // Color.Empty removes the red override so the box returns to its default
                // background.
                eventManagerPortTextBox.BackColor = System.Drawing.Color.Empty;
                warningLabelEvent.Visible = false;
            }

            // Reached only for an in-range value; the null check skips raising when nobody has
            // subscribed.
            if (OnCoreServiceSetupPageChangedHandler != null)
            {
                OnCoreServiceSetupPageChangedHandler();
            }
        }

        /// <summary>
        /// Applies the same parse and range rules as the event port handler, to the authorization
        /// field and its own warning label.
        /// </summary>
        private void AuthorizationManagerTextBox_TextChanged(object sender, EventArgs e)
        {
            double portValue;
            if (!double.TryParse(authorizationManagerTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue))
            {
                authorizationManagerTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelAuth.Visible = true;
                return;
            }

            if (portValue > 65535 || portValue < 1)
            {
                authorizationManagerTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelAuth.Visible = true;
                return;
            }
            else
            {
                authorizationManagerTextBox.BackColor = System.Drawing.Color.Empty;
                warningLabelAuth.Visible = false;
            }

            if (OnCoreServiceSetupPageChangedHandler != null)
            {
                OnCoreServiceSetupPageChangedHandler();
            }
        }

        /// <summary>
        /// Applies the same parse and range rules again, to the alarm field and its warning label.
        /// </summary>
        private void AlarmManagerPortTextBox_TextChanged(object sender, EventArgs e)
        {
            double portValue;
            if (!double.TryParse(alarmManagerPortTextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portValue))
            {
                alarmManagerPortTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelAlarm.Visible = true;
                return;
            }

            if (portValue > 65535 || portValue < 1)
            {
                alarmManagerPortTextBox.BackColor = System.Drawing.Color.Red;
                warningLabelAlarm.Visible = true;
                return;
            }
            else
            {
                alarmManagerPortTextBox.BackColor = System.Drawing.Color.Empty;
                warningLabelAlarm.Visible = false;
            }

            if (OnCoreServiceSetupPageChangedHandler != null)
            {
                OnCoreServiceSetupPageChangedHandler();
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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CoreServiceSetupPage));
            groupBox1 = new System.Windows.Forms.GroupBox();
            warningLabelEvent = new System.Windows.Forms.Label();
            eventManagerPortTextBox = new System.Windows.Forms.TextBox();
            eventPortLabel = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            warningLabelAuth = new System.Windows.Forms.Label();
            authorizationManagerTextBox = new System.Windows.Forms.TextBox();
            authPortLabel = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            warningLabelAlarm = new System.Windows.Forms.Label();
            alarmManagerPortTextBox = new System.Windows.Forms.TextBox();
            alarmPortLabel = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(warningLabelEvent);
            groupBox1.Controls.Add(eventManagerPortTextBox);
            groupBox1.Controls.Add(eventPortLabel);
            groupBox1.ForeColor = System.Drawing.Color.Silver;
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // warningLabelEvent
            // 
            resources.ApplyResources(warningLabelEvent, "warningLabelEvent");
            warningLabelEvent.ForeColor = System.Drawing.Color.FromArgb(237, 128, 43);
            warningLabelEvent.Name = "warningLabelEvent";
            // 
            // eventManagerPortTextBox
            // 
            resources.ApplyResources(eventManagerPortTextBox, "eventManagerPortTextBox");
            eventManagerPortTextBox.Name = "eventManagerPortTextBox";
            eventManagerPortTextBox.TextChanged += new System.EventHandler(this.EventManagerPortTextBox_TextChanged);
            // 
            // eventPortLabel
            // 
            resources.ApplyResources(eventPortLabel, "eventPortLabel");
            eventPortLabel.Name = "eventPortLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(warningLabelAuth);
            groupBox2.Controls.Add(authorizationManagerTextBox);
            groupBox2.Controls.Add(authPortLabel);
            groupBox2.ForeColor = System.Drawing.Color.Silver;
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // warningLabelAuth
            // 
            resources.ApplyResources(warningLabelAuth, "warningLabelAuth");
            warningLabelAuth.ForeColor = System.Drawing.Color.FromArgb(237, 128, 43);
            warningLabelAuth.Name = "warningLabelAuth";
            // 
            // authorizationManagerTextBox
            // 
            resources.ApplyResources(authorizationManagerTextBox, "authorizationManagerTextBox");
            authorizationManagerTextBox.Name = "authorizationManagerTextBox";
            authorizationManagerTextBox.TextChanged += new System.EventHandler(this.AuthorizationManagerTextBox_TextChanged);
            // 
            // authPortLabel
            // 
            resources.ApplyResources(authPortLabel, "authPortLabel");
            authPortLabel.Name = "authPortLabel";
            // 
            // groupBox3
            // 
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(warningLabelAlarm);
            groupBox3.Controls.Add(alarmManagerPortTextBox);
            groupBox3.Controls.Add(alarmPortLabel);
            groupBox3.ForeColor = System.Drawing.Color.Silver;
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // warningLabelAlarm
            // 
            resources.ApplyResources(warningLabelAlarm, "warningLabelAlarm");
            warningLabelAlarm.ForeColor = System.Drawing.Color.FromArgb(237, 128, 43);
            warningLabelAlarm.Name = "warningLabelAlarm";
            // 
            // alarmManagerPortTextBox
            // 
            resources.ApplyResources(alarmManagerPortTextBox, "alarmManagerPortTextBox");
            alarmManagerPortTextBox.Name = "alarmManagerPortTextBox";
            alarmManagerPortTextBox.TextChanged += new System.EventHandler(this.AlarmManagerPortTextBox_TextChanged);
            // 
            // alarmPortLabel
            // 
            resources.ApplyResources(alarmPortLabel, "alarmPortLabel");
            alarmPortLabel.Name = "alarmPortLabel";
            // 
            // CoreServiceSetupPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(75, 78, 85);
            this.Controls.Add(groupBox3);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.ForeColor = System.Drawing.Color.Silver;
            this.Name = "CoreServiceSetupPage";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
