/*
 * Offers the Windows default and each culture in Cultures in a combo box whose entries follow
 * Cultures in order, so a selected index is also an index into Cultures. The Culture setter
 * records the culture given and the index it maps to, and the getter compares the current
 * selection with that index.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Chooses the language of the tool: the Windows default or one that the tool has texts for.
    /// </summary>
    public class LanguageDialog : Form
    {
        /// <summary>
        /// Null is the Windows default. Specific cultures, since a neutral one can't be the
        /// thread's CurrentCulture.
        /// </summary>
        private static readonly CultureInfo[] Cultures = { null, new CultureInfo("en-US"), new CultureInfo("de-DE") };

        private ComboBox languageComboBox;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Before Culture is set, these are null and 0, so the default selection already reads back
        /// as null.
        /// </summary>
        private CultureInfo givenCulture;
        private int givenIndex;

        public LanguageDialog()
        {
            InitializeComponent();
            this.Text = Resource1.Language_Title;
            okButton.Text = Resource1.Common_OK;
            cancelButton.Text = Resource1.Common_Cancel;
            foreach (CultureInfo culture in Cultures)
            {
                // The neutral parent's name lists en-US by its language alone, without the region.
                languageComboBox.Items.Add(culture == null ? Resource1.Language_WindowsDefault : culture.Parent.NativeName);
            }
            languageComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// A culture that isn't offered shows as the Windows default. While the selection is left
        /// as it was, the culture given is given back.
        /// </summary>
        public CultureInfo Culture
        {
            get { return languageComboBox.SelectedIndex == givenIndex ? givenCulture : Cultures[languageComboBox.SelectedIndex]; }
            set
            {
                givenCulture = value;
                // A culture outside Cultures, such as fr-FR, gets -1 from FindIndex, which becomes
                // 0, the Windows default.
                givenIndex = Math.Max(0, Array.FindIndex(Cultures, c => LocalizationHelper.CulturesEqual(c, value)));
                languageComboBox.SelectedIndex = givenIndex;
            }
        }

        private void InitializeComponent()
        {
            languageComboBox = new ComboBox();
            okButton = new Button();
            cancelButton = new Button();
            this.SuspendLayout();
            // 
            // languageComboBox
            // 
            languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            languageComboBox.Location = new Point(12, 15);
            languageComboBox.Name = "languageComboBox";
            languageComboBox.Size = new Size(236, 21);
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(68, 55);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 26);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(163, 55);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(85, 26);
            // 
            // LanguageDialog
            // 
            this.AcceptButton = okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 64, 69);
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(260, 93);
            this.Controls.Add(languageComboBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
