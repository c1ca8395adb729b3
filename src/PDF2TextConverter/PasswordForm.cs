/*
 * A fixed-size prompt that names the file and takes its password in a box masked with '*'. OK or
 * Enter copies the typed text into the static Program.CurrentPassword and closes with OK. Cancel
 * or Escape closes with Cancel and leaves that field as it was.
 */
using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace PDF2TextConverter
{
    public class PasswordForm : MetroForm
    {
        private System.Windows.Forms.Label FileNameLabel;
        private MetroFramework.Controls.MetroTextBox PasswordTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelPasswordButton;

        public PasswordForm(string fileName)
        //Constructor of form...
        {
            InitializeComponent();
            this.Icon = global::PDF2TextConverter.Properties.Resources.icon;
            FileNameLabel.Text = "Enter the password for the file:\n" + fileName;
        }

        //Entered password is handed to the main form to be checked...
        public void OKButton_Click(Object who, EventArgs e)
        {
            // The Click handler runs before ShowDialog returns, so the caller can read the field
            // as soon as the result is OK.
            Program.CurrentPassword = PasswordTextBox.Text;
        }

        private void InitializeComponent()
        {
            this.FileNameLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new MetroFramework.Controls.MetroTextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelPasswordButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FileNameLabel
            // 
            this.FileNameLabel.Location = new System.Drawing.Point(12, 12);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.Size = new System.Drawing.Size(400, 45);
            this.FileNameLabel.TabIndex = 0;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(15, 62);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(397, 23);
            this.PasswordTextBox.Style = MetroFramework.MetroColorStyle.Blue;
            this.PasswordTextBox.TabIndex = 1;
            this.PasswordTextBox.Theme = MetroFramework.MetroThemeStyle.Light;
            this.PasswordTextBox.UseSelectable = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(256, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelPasswordButton
            // 
            this.CancelPasswordButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelPasswordButton.Location = new System.Drawing.Point(337, 100);
            this.CancelPasswordButton.Name = "CancelPasswordButton";
            this.CancelPasswordButton.Size = new System.Drawing.Size(75, 23);
            this.CancelPasswordButton.TabIndex = 3;
            this.CancelPasswordButton.Text = "Cancel";
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelPasswordButton;
            this.ClientSize = new System.Drawing.Size(424, 135);
            this.Controls.Add(this.FileNameLabel);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelPasswordButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.Resizable = false;
            this.Text = "Password";
            this.ResumeLayout(false);
        }
    }
}
