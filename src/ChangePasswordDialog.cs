/*
 * Collects one or two new passwords, each typed twice, and validates them on request. The caller
 * sets whether the secure rules apply and whether the user may change that, then calls CheckInput
 * with the current passwords before reading Pass and Pass2. The second pair of boxes is enabled
 * only while its tick is set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeeTec.TextResources;

namespace AdministrationTool
{
    /// <summary>
    /// Asks for a new password and its repeat, and, when ticked, a second password and its repeat.
    /// </summary>
    public class ChangePasswordDialog : Form
    {
        private Label passLabel;
        private TextBox passTextBox;
        private Label passRepeatLabel;
        private TextBox passRepeatTextBox;
        private CheckBox secondPassCheckBox;
        private Label pass2Label;
        private TextBox pass2TextBox;
        private Label pass2RepeatLabel;
        private TextBox pass2RepeatTextBox;
        private CheckBox securePassCheckBox;
        private Button okButton;
        private Button cancelButton;

        public ChangePasswordDialog()
        {
            InitializeComponent();
            this.Text = Resource1.PasswordChange_Title;
            passLabel.Text = Resource1.PasswordChange_NewPassword;
            pass2Label.Text = Resource1.PasswordChange_NewPassword;
            passRepeatLabel.Text = Resource1.PasswordChange_Repeat;
            pass2RepeatLabel.Text = Resource1.PasswordChange_Repeat;
            secondPassCheckBox.Text = Resource1.PasswordChange_SecondPassword;
            securePassCheckBox.Text = Resource1.PasswordChange_SecurePassword;
            okButton.Text = Resource1.Common_OK;
            cancelButton.Text = Resource1.Common_Cancel;
        }

        /// <summary>
        /// Set by the caller; when true, CheckPassword also demands at least eight characters with
        /// both a letter and a digit.
        /// </summary>
        public bool NeedSecurePass
        {
            get { return securePassCheckBox.Checked; }
            set { securePassCheckBox.Checked = value; }
        }

        /// <summary>
        /// Whether the user may change the secure-password tick.
        /// </summary>
        public bool EnableSecurePass
        {
            set { securePassCheckBox.Enabled = value; }
        }

        public bool NeedSecondPass
        {
            get { return secondPassCheckBox.Checked; }
        }

        public string Pass
        {
            get { return passTextBox.Text; }
        }

        public string Pass2
        {
            get { return pass2TextBox.Text; }
        }

        /// <summary>
        /// Checks the new password, and the second one when it is ticked, against its repeat and
        /// the current one; message tells the first fault. They are judged without leading and
        /// trailing spaces, as they are stored.
        /// </summary>
        public bool CheckInput(string currentPass, string currentPass2, out string message)
        {
            // The first password is checked first, and the second only when the first passed and
            // its tick is set, so message holds at most one fault.
            message = CheckPassword(Pass.Trim(), passRepeatTextBox.Text.Trim(), currentPass);
            if (message == null && NeedSecondPass)
            {
                message = CheckPassword(Pass2.Trim(), pass2RepeatTextBox.Text.Trim(), currentPass2);
            }
            return message == null;
        }

        /// <summary>
        /// Returns the text of the first failed rule, or null when all pass, in this order: empty,
        /// differs from its repeat, equals the current password, then the two secure rules. Example
        /// with the secure tick: "abcdefgh" passes the length rule but fails the letter-and-digit
        /// rule, while "abc12345" returns null.
        /// </summary>
        private string CheckPassword(string pass, string repeat, string currentPass)
        {
            if (string.IsNullOrEmpty(pass))
            {
                return Resource1.PasswordChange_Empty;
            }
            if (pass != repeat)
            {
                return Resource1.PasswordChange_NotEqual;
            }
            if (pass == currentPass)
            {
                return Resource1.PasswordChange_SameAsOld;
            }
            if (NeedSecurePass && pass.Length < 8)
            {
                return Resource1.PasswordChange_TooShort;
            }
            if (NeedSecurePass && !(pass.Any(char.IsLetter) && pass.Any(char.IsDigit)))
            {
                return Resource1.PasswordChange_LettersAndDigits;
            }
            return null;
        }

        /// <summary>
        /// The second pair of text boxes starts disabled and is enabled together with the tick;
        /// their text stays when unticked, but CheckInput ignores it then.
        /// </summary>
        private void SecondPassCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            pass2TextBox.Enabled = secondPassCheckBox.Checked;
            pass2RepeatTextBox.Enabled = secondPassCheckBox.Checked;
        }

        private void InitializeComponent()
        {
            passLabel = new Label();
            passTextBox = new TextBox();
            passRepeatLabel = new Label();
            passRepeatTextBox = new TextBox();
            secondPassCheckBox = new CheckBox();
            pass2Label = new Label();
            pass2TextBox = new TextBox();
            pass2RepeatLabel = new Label();
            pass2RepeatTextBox = new TextBox();
            securePassCheckBox = new CheckBox();
            okButton = new Button();
            cancelButton = new Button();
            this.SuspendLayout();
            // 
            // passLabel
            // 
            passLabel.Location = new Point(12, 18);
            passLabel.Name = "passLabel";
            passLabel.Size = new Size(130, 20);
            // 
            // passTextBox
            // 
            passTextBox.Location = new Point(145, 15);
            passTextBox.Name = "passTextBox";
            passTextBox.Size = new Size(180, 20);
            passTextBox.UseSystemPasswordChar = true;
            // 
            // passRepeatLabel
            // 
            passRepeatLabel.Location = new Point(12, 48);
            passRepeatLabel.Name = "passRepeatLabel";
            passRepeatLabel.Size = new Size(130, 20);
            // 
            // passRepeatTextBox
            // 
            passRepeatTextBox.Location = new Point(145, 45);
            passRepeatTextBox.Name = "passRepeatTextBox";
            passRepeatTextBox.Size = new Size(180, 20);
            passRepeatTextBox.UseSystemPasswordChar = true;
            // 
            // secondPassCheckBox
            // 
            secondPassCheckBox.Location = new Point(12, 77);
            secondPassCheckBox.Name = "secondPassCheckBox";
            secondPassCheckBox.Size = new Size(313, 22);
            secondPassCheckBox.CheckedChanged += new EventHandler(this.SecondPassCheckBox_CheckedChanged);
            // 
            // pass2Label
            // 
            pass2Label.Location = new Point(12, 108);
            pass2Label.Name = "pass2Label";
            pass2Label.Size = new Size(130, 20);
            // 
            // pass2TextBox
            // 
            pass2TextBox.Enabled = false;
            pass2TextBox.Location = new Point(145, 105);
            pass2TextBox.Name = "pass2TextBox";
            pass2TextBox.Size = new Size(180, 20);
            pass2TextBox.UseSystemPasswordChar = true;
            // 
            // pass2RepeatLabel
            // 
            pass2RepeatLabel.Location = new Point(12, 138);
            pass2RepeatLabel.Name = "pass2RepeatLabel";
            pass2RepeatLabel.Size = new Size(130, 20);
            // 
            // pass2RepeatTextBox
            // 
            pass2RepeatTextBox.Enabled = false;
            pass2RepeatTextBox.Location = new Point(145, 135);
            pass2RepeatTextBox.Name = "pass2RepeatTextBox";
            pass2RepeatTextBox.Size = new Size(180, 20);
            pass2RepeatTextBox.UseSystemPasswordChar = true;
            // 
            // securePassCheckBox
            // 
            securePassCheckBox.Enabled = false;
            securePassCheckBox.Location = new Point(12, 167);
            securePassCheckBox.Name = "securePassCheckBox";
            securePassCheckBox.Size = new Size(313, 22);
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(145, 200);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 26);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(240, 200);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(85, 26);
            // 
            // ChangePasswordDialog
            // 
            this.AcceptButton = okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 64, 69);
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(337, 238);
            this.Controls.Add(passLabel);
            this.Controls.Add(passTextBox);
            this.Controls.Add(passRepeatLabel);
            this.Controls.Add(passRepeatTextBox);
            this.Controls.Add(secondPassCheckBox);
            this.Controls.Add(pass2Label);
            this.Controls.Add(pass2TextBox);
            this.Controls.Add(pass2RepeatLabel);
            this.Controls.Add(pass2RepeatTextBox);
            this.Controls.Add(securePassCheckBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
