/*
 * A fixed-size "Info" dialog that shows the given message in a label; under ShowDialog, its OK
 * button, which Enter also presses, closes it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace PDF2TextConverter
{
    public class ExceptionForm : MetroForm
    {
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Button OKButton;

        public ExceptionForm(string message)
        //Constructor of form...
        {
            InitializeComponent();
            this.Icon = global::PDF2TextConverter.Properties.Resources.icon;
            MessageLabel.Text = message;
        }

        private void InitializeComponent()
        {
            this.MessageLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new System.Drawing.Point(12, 12);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(400, 80);
            this.MessageLabel.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(337, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            // 
            // ExceptionForm
            // 
            this.AcceptButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(424, 135);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.OKButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.Resizable = false;
            this.Text = "Info";
            this.ResumeLayout(false);
        }
    }
}
