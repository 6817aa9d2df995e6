/*
 * Collects a zone folder and size for a caller that reads the public text boxes and check box
 * after the dialog closes with Ok true. OK starts disabled and is re-evaluated on each size edit
 * and each unlimited toggle.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Asks for a recording zone: its folder and its size in whole GB, or unlimited. OK is enabled
    /// only while the size is a whole number or unlimited is ticked; the MDS page checks the rest.
    /// </summary>
    public class AddZoneDialog : Form
    {
        private Label pathLabel;
        public TextBox pathTextBox;
        private Label sizeLabel;
        public TextBox sizeTextBox;
        public CheckBox sizeUnlimitedCheckBox;
        private Button okButton;
        private Button cancelButton;

        public AddZoneDialog()
        {
            InitializeComponent();
            pathLabel.Text = Resource1.Zone_Path;
            sizeLabel.Text = Resource1.Zone_Size;
            sizeUnlimitedCheckBox.Text = Resource1.Unlimited;
            okButton.Text = Resource1.Common_OK;
            cancelButton.Text = Resource1.Common_Cancel;
        }

        /// <summary>
        /// The dialog was left with OK.
        /// </summary>
        public bool Ok
        {
            get { return DialogResult == DialogResult.OK; }
        }

        #region Events

        private void SizeUnlimitedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking unlimited disables the size box, then the size check is rerun so OK follows
            // the new state at once.
            sizeTextBox.Enabled = !sizeUnlimitedCheckBox.Checked;
            SizeTextBox_TextChanged(sender, e);
        }

        private void SizeTextBox_TextChanged(object sender, EventArgs e)
        {
            long size;
            // NumberStyles.None accepts only digits: "250" enables OK, while "", "-5", "2.5", "
            // 10" or a value past long.MaxValue disable it.
            okButton.Enabled = sizeUnlimitedCheckBox.Checked || long.TryParse(sizeTextBox.Text, NumberStyles.None, CultureInfo.CurrentCulture, out size);
        }

        #endregion Events

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            pathLabel = new Label();
            pathTextBox = new TextBox();
            sizeLabel = new Label();
            sizeTextBox = new TextBox();
            sizeUnlimitedCheckBox = new CheckBox();
            okButton = new Button();
            cancelButton = new Button();
            this.SuspendLayout();
            // 
            // pathLabel
            // 
            pathLabel.Location = new Point(12, 18);
            pathLabel.Name = "pathLabel";
            pathLabel.Size = new Size(90, 20);
            // 
            // pathTextBox
            // 
            pathTextBox.Location = new Point(105, 15);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.Size = new Size(295, 20);
            // 
            // sizeLabel
            // 
            sizeLabel.Location = new Point(12, 53);
            sizeLabel.Name = "sizeLabel";
            sizeLabel.Size = new Size(90, 20);
            // 
            // sizeTextBox
            // 
            sizeTextBox.Location = new Point(105, 50);
            sizeTextBox.Name = "sizeTextBox";
            sizeTextBox.Size = new Size(80, 20);
            sizeTextBox.TextChanged += new EventHandler(this.SizeTextBox_TextChanged);
            // 
            // sizeUnlimitedCheckBox
            // 
            sizeUnlimitedCheckBox.Location = new Point(200, 50);
            sizeUnlimitedCheckBox.Name = "sizeUnlimitedCheckBox";
            sizeUnlimitedCheckBox.Size = new Size(160, 22);
            sizeUnlimitedCheckBox.CheckedChanged += new EventHandler(this.SizeUnlimitedCheckBox_CheckedChanged);
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.Location = new Point(220, 90);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 26);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(315, 90);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(85, 26);
            // 
            // AddZoneDialog
            // 
            this.AcceptButton = okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 64, 69);
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(412, 128);
            this.Controls.Add(pathLabel);
            this.Controls.Add(pathTextBox);
            this.Controls.Add(sizeLabel);
            this.Controls.Add(sizeTextBox);
            this.Controls.Add(sizeUnlimitedCheckBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddZoneDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
