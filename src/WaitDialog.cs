/*
 * A fixed dialog with no control box and no taskbar entry, filled by one centred label whose text
 * comes from the resources.
 */
using System.Drawing;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Shown while the files of a recording zone are summed.
    /// </summary>
    public class WaitDialog : Form
    {
        private Label waitLabel;

        public WaitDialog()
        {
            InitializeComponent();
            waitLabel.Text = Resource1.Zone_Wait;
        }

        private void InitializeComponent()
        {
            waitLabel = new Label();
            this.SuspendLayout();
            // 
            // waitLabel
            // 
            waitLabel.Dock = DockStyle.Fill;
            waitLabel.Name = "waitLabel";
            waitLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // WaitDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 64, 69);
            this.ClientSize = new Size(300, 70);
            this.ControlBox = false;
            this.Controls.Add(waitLabel);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "WaitDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
