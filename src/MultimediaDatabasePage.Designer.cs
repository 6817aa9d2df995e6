namespace AdministrationTool
{
    partial class MultimediaDatabasePage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultimediaDatabasePage));
            this.zonesGroupBox = new System.Windows.Forms.GroupBox();
            this.zoneListView = new System.Windows.Forms.ListView();
            this.pathColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.sizeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.addZoneButton = new System.Windows.Forms.Button();
            this.editZoneButton = new System.Windows.Forms.Button();
            this.removeZoneButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.userGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkUserButton = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.userPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.zonesGroupBox.SuspendLayout();
            this.userGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // zonesGroupBox
            // 
            resources.ApplyResources(this.zonesGroupBox, "zonesGroupBox");
            this.zonesGroupBox.Controls.Add(this.zoneListView);
            this.zonesGroupBox.Controls.Add(this.addZoneButton);
            this.zonesGroupBox.Controls.Add(this.editZoneButton);
            this.zonesGroupBox.Controls.Add(this.removeZoneButton);
            this.zonesGroupBox.ForeColor = System.Drawing.Color.Silver;
            this.zonesGroupBox.Name = "zonesGroupBox";
            this.zonesGroupBox.TabStop = false;
            // 
            // zoneListView
            // 
            resources.ApplyResources(this.zoneListView, "zoneListView");
            this.zoneListView.AutoArrange = false;
            this.zoneListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pathColumnHeader,
            this.sizeColumnHeader});
            this.zoneListView.FullRowSelect = true;
            this.zoneListView.GridLines = true;
            this.zoneListView.MultiSelect = false;
            this.zoneListView.Name = "zoneListView";
            this.zoneListView.UseCompatibleStateImageBehavior = false;
            this.zoneListView.View = System.Windows.Forms.View.Details;
            this.zoneListView.SelectedIndexChanged += new System.EventHandler(this.ZoneListView_SelectedIndexChanged);
            // 
            // pathColumnHeader
            // 
            resources.ApplyResources(this.pathColumnHeader, "pathColumnHeader");
            // 
            // sizeColumnHeader
            // 
            resources.ApplyResources(this.sizeColumnHeader, "sizeColumnHeader");
            // 
            // addZoneButton
            // 
            resources.ApplyResources(this.addZoneButton, "addZoneButton");
            this.addZoneButton.Name = "addZoneButton";
            this.addZoneButton.UseVisualStyleBackColor = false;
            this.addZoneButton.Click += new System.EventHandler(this.AddZoneButton_Click);
            // 
            // editZoneButton
            // 
            resources.ApplyResources(this.editZoneButton, "editZoneButton");
            this.editZoneButton.Name = "editZoneButton";
            this.editZoneButton.UseVisualStyleBackColor = false;
            this.editZoneButton.Click += new System.EventHandler(this.EditZoneButton_Click);
            // 
            // removeZoneButton
            // 
            resources.ApplyResources(this.removeZoneButton, "removeZoneButton");
            this.removeZoneButton.Name = "removeZoneButton";
            this.removeZoneButton.UseVisualStyleBackColor = false;
            this.removeZoneButton.Click += new System.EventHandler(this.RemoveZoneButton_Click);
            // 
            // userGroupBox
            // 
            resources.ApplyResources(this.userGroupBox, "userGroupBox");
            this.userGroupBox.Controls.Add(this.label2);
            this.userGroupBox.Controls.Add(this.label1);
            this.userGroupBox.Controls.Add(this.checkUserButton);
            this.userGroupBox.Controls.Add(this.passwordTextBox);
            this.userGroupBox.Controls.Add(this.passwordLabel);
            this.userGroupBox.Controls.Add(this.userTextBox);
            this.userGroupBox.Controls.Add(this.userLabel);
            this.userGroupBox.Controls.Add(this.userPasswordCheckBox);
            this.userGroupBox.ForeColor = System.Drawing.Color.Silver;
            this.userGroupBox.Name = "userGroupBox";
            this.userGroupBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(128)))), ((int)(((byte)(43)))));
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoEllipsis = true;
            this.label1.Name = "label1";
            // 
            // checkUserButton
            // 
            resources.ApplyResources(this.checkUserButton, "checkUserButton");
            this.checkUserButton.Name = "checkUserButton";
            this.checkUserButton.UseVisualStyleBackColor = false;
            this.checkUserButton.Click += new System.EventHandler(this.CheckUserButton_Click);
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // userTextBox
            // 
            resources.ApplyResources(this.userTextBox, "userTextBox");
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
            // 
            // userLabel
            // 
            resources.ApplyResources(this.userLabel, "userLabel");
            this.userLabel.Name = "userLabel";
            // 
            // userPasswordCheckBox
            // 
            resources.ApplyResources(this.userPasswordCheckBox, "userPasswordCheckBox");
            this.userPasswordCheckBox.Name = "userPasswordCheckBox";
            this.userPasswordCheckBox.UseVisualStyleBackColor = true;
            this.userPasswordCheckBox.CheckedChanged += new System.EventHandler(this.UserPasswordCheckBox_CheckedChanged);
            // 
            // MultimediaDatabasePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(78)))), ((int)(((byte)(85)))));
            this.Controls.Add(this.userGroupBox);
            this.Controls.Add(this.zonesGroupBox);
            this.ForeColor = System.Drawing.Color.Silver;
            this.Name = "MultimediaDatabasePage";
            this.zonesGroupBox.ResumeLayout(false);
            this.userGroupBox.ResumeLayout(false);
            this.userGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox zonesGroupBox;
        private System.Windows.Forms.Button removeZoneButton;
        private System.Windows.Forms.Button addZoneButton;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button editZoneButton;
        private System.Windows.Forms.GroupBox userGroupBox;
        public System.Windows.Forms.CheckBox userPasswordCheckBox;
        public System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        public System.Windows.Forms.TextBox userTextBox;
        private System.Windows.Forms.Label userLabel;
        public System.Windows.Forms.Button checkUserButton;
        private System.Windows.Forms.ListView zoneListView;
        private System.Windows.Forms.ColumnHeader pathColumnHeader;
        private System.Windows.Forms.ColumnHeader sizeColumnHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

    }
}
