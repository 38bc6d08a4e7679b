/*
 * Update prompt that reports the user's choice through properties the caller reads after the
 * dialog closes. IsUpdate becomes true only through the update button. The later button and the
 * window's close box both leave it false. IsNoPrompt reads the checkbox state directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoNo.Forms
{
    /// <summary>
    /// 可选更新提示
    /// </summary>
    public class OptionalUpdateTip : Form
    {
        public OptionalUpdateTip(Icon appIco, string message, int type)
        {
            this.InitializeComponent();
            this.Icon = appIco;
            this.messageLabel.Text = message;
            // The type number appears only in the title: type 2 gives "软件更新 (2)".
            this.Text = "软件更新 (" + type + ")";
        }

        /// <summary>
        /// 用户选择立即更新
        /// </summary>
        public bool IsUpdate { get; private set; }

        /// <summary>
        /// 用户选择不再提醒
        /// </summary>
        public bool IsNoPrompt { get { return noPromptCheckBox.Checked; } }

        private void updateButton_Click(object sender, EventArgs e)
        {
            IsUpdate = true;
            Close();
        }

        private void laterButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.noPromptCheckBox = new System.Windows.Forms.CheckBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.laterButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.messageLabel.Location = new System.Drawing.Point(20, 20);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(300, 60);
            this.noPromptCheckBox.Location = new System.Drawing.Point(20, 94);
            this.noPromptCheckBox.Name = "noPromptCheckBox";
            this.noPromptCheckBox.Size = new System.Drawing.Size(110, 24);
            this.noPromptCheckBox.Text = "不再提醒";
            this.updateButton.Location = new System.Drawing.Point(140, 90);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(89, 28);
            this.updateButton.Text = "立即更新";
            this.updateButton.Click += new System.EventHandler(updateButton_Click);
            this.laterButton.Location = new System.Drawing.Point(235, 90);
            this.laterButton.Name = "laterButton";
            this.laterButton.Size = new System.Drawing.Size(89, 28);
            this.laterButton.Text = "以后再说";
            this.laterButton.Click += new System.EventHandler(laterButton_Click);
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.noPromptCheckBox);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.laterButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionalUpdateTip";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private Label messageLabel;
        private CheckBox noPromptCheckBox;
        private Button updateButton;
        private Button laterButton;
    }
}
