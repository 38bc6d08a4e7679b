/*
 * Fixed-size, centered dialog that shows an update message under the given icon. Its single button
 * only closes the form, so the caller decides what happens after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoNo.Forms
{
    /// <summary>
    /// 强制更新提示
    /// </summary>
    public class ForceUpdateTip : Form
    {
        public ForceUpdateTip(Icon appIco, string message)
        {
            this.InitializeComponent();
            this.Icon = appIco;
            this.messageLabel.Text = message;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.messageLabel.Location = new System.Drawing.Point(20, 20);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(300, 60);
            this.okButton.Location = new System.Drawing.Point(125, 90);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(89, 28);
            this.okButton.Text = "立即更新";
            this.okButton.Click += new System.EventHandler(okButton_Click);
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ForceUpdateTip";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "发现新版本";
            this.ResumeLayout(false);
        }

        private Label messageLabel;
        private Button okButton;
    }
}
