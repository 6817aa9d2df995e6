/*
 * Shows a fixed-size dialog with the product name and version read from the assembly's own
 * metadata, with title and button text from the resource strings; its single button both accepts
 * and cancels.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// The product name and the version of the program.
    /// </summary>
    public class AboutDialog : Form
    {
        private Label productLabel;
        private Label versionLabel;
        private Button okButton;

        public AboutDialog()
        {
            InitializeComponent();
            Assembly assembly = typeof(AboutDialog).Assembly;
            this.Text = Resource1.About_Title;
            productLabel.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            // The version comes from the assembly name and is inserted into the localized format
            // text.
            versionLabel.Text = string.Format(Resource1.About_Version, assembly.GetName().Version);
            okButton.Text = Resource1.Common_OK;
        }

        private void InitializeComponent()
        {
            productLabel = new Label();
            versionLabel = new Label();
            okButton = new Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            productLabel.Font = new Font(this.Font, FontStyle.Bold);
            productLabel.Location = new Point(12, 15);
            productLabel.Name = "productLabel";
            productLabel.Size = new Size(276, 20);
            // 
            // versionLabel
            // 
            versionLabel.Location = new Point(12, 40);
            versionLabel.Name = "versionLabel";
            versionLabel.Size = new Size(276, 20);
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(203, 70);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 26);
            // 
            // AboutDialog
            // 
            this.AcceptButton = okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 64, 69);
            this.CancelButton = okButton;
            this.ClientSize = new Size(300, 108);
            this.Controls.Add(productLabel);
            this.Controls.Add(versionLabel);
            this.Controls.Add(okButton);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
