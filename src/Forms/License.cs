/*
 * Shows a fixed-size, topmost license dialog that displays the software id, opens purchase or info
 * pages in the browser and submits a registration code. On register, the code and id are sent over
 * a socket to the configured server. If a reply arrives, its date field is shown. The code is then
 * saved to a per-product INI file under the common application data folder and to AppStatic, and
 * the dialog closes. The static constructor resolves that folder before any instance builds its
 * INI path.
 */
using System;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using RennoNo.Method;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RennoNo.Forms
{
    public class License : Form
    {
        public License()
        {
            this.InitializeComponent();
            // For an Ide of App this gives <CommonApplicationData>\App\App.ini.
            this.iniFilePath = License.commonDataPath + @"\" + AppStatic.Ide + @"\" + AppStatic.Ide + ".ini";
            this.timeoutSeconds = 3;
            this.urlArgument = AppStatic.SoftId;
            this.machineCodeTextBox.Text = AppStatic.SoftId;
            this.WindowState = FormWindowState.Normal;
            // Overrides the CenterParent start position set in InitializeComponent, so it must run
            // after that call.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        static License()
        {
            License.commonDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        //! -----------------------------"私有变量"------------------------
        private int timeoutSeconds;
        private static string commonDataPath;
        private string iniFilePath;
        private string urlArgument;
        //! --------------------------------END---------------------------

        private void buyButton_Click(object sender, EventArgs e)
        {
            // The button keeps the text InitializeComponent gave it, so this branch is taken
            // unless other code changes that text.
            if (buyButton.Text == LicenseStrings.Get(980))
            {
                Process.Start(LicenseStrings.Get(994) + this.urlArgument);
            }
            else
            {
                Process.Start(LicenseStrings.Get(1094) + this.urlArgument);
            }
        }

        private void registerButton_Click(object sender, EventArgs e)
        {
            // The timeout is passed as 3 * 1000 = 3000.
            SocketOtion socketOtion = new SocketOtion(AppStatic.ServerIp, AppStatic.ServerPort, timeoutSeconds * 1000);
            string text = LicenseCooperaUser.GenSendJsonStr(AppStatic.SoftId, regCodeTextBox.Text, AppStatic.Ide);
            socketOtion.SendData(text);
            // Only a send state of 1 reads a reply into the shared JsonObj.
            if (socketOtion.SendState == 1)
            {
                LicenseCooperaUser.JsonObj = socketOtion.ReceiveData();
            }

            if (LicenseCooperaUser.JsonObj == null)
            {
                Messagem.Error(LicenseStrings.Get(1222));
            }
            else
            {
                // DateTime.Parse throws on an unparsable value, and nothing here catches it, so
                // the code is then neither saved nor is the form closed.
                DateTime dateTime = DateTime.Parse(LicenseCooperaUser.JsonObj[LicenseStrings.Get(38)].ToString());
                string licenseName = LicenseCooperaUser.JsonObj[LicenseStrings.Get(614)].ToString();
                AppStatic.RegCode = regCodeTextBox.Text;
                Messagem.Asterisk(LicenseStrings.Get(1198) + dateTime.ToString(LicenseStrings.Get(874)));
            }

            // This runs after both branches, so the entered code is saved and the form closes even
            // after the error message.
            IniHelper iniHelper = new IniHelper(this.iniFilePath, "");
            iniHelper.SetValue(AppStatic.Ide, LicenseStrings.Get(1250), regCodeTextBox.Text);
            AppStatic.RegCode = regCodeTextBox.Text;
            Close();
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(LicenseStrings.Get(1268) + this.urlArgument);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control inside one group box and wires the buy, register and link handlers;
        /// names, fonts and texts all come from LicenseStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.licenseGroupBox = new System.Windows.Forms.GroupBox();
            this.machineCodeTextBox = new System.Windows.Forms.TextBox();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.buyButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.codeCaptionLabel = new System.Windows.Forms.Label();
            this.hintLabel = new System.Windows.Forms.Label();
            this.regCodeTextBox = new System.Windows.Forms.TextBox();
            this.headerLabel = new System.Windows.Forms.Label();
            this.registerButton = new System.Windows.Forms.Button();
            this.noteLabel = new System.Windows.Forms.Label();
            this.licenseGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.licenseGroupBox.Controls.Add(this.noteLabel);
            this.licenseGroupBox.Controls.Add(this.linkLabel);
            this.licenseGroupBox.Controls.Add(this.buyButton);
            this.licenseGroupBox.Controls.Add(this.codeCaptionLabel);
            this.licenseGroupBox.Controls.Add(this.hintLabel);
            this.licenseGroupBox.Controls.Add(this.regCodeTextBox);
            this.licenseGroupBox.Controls.Add(this.headerLabel);
            this.licenseGroupBox.Controls.Add(this.registerButton);
            this.licenseGroupBox.Controls.Add(this.machineCodeTextBox);
            this.licenseGroupBox.Controls.Add(this.infoLabel);
            this.licenseGroupBox.Location = new System.Drawing.Point(8, 2);
            this.licenseGroupBox.Name = LicenseStrings.Get(318);
            this.licenseGroupBox.Size = new System.Drawing.Size(380, 301);
            this.licenseGroupBox.TabIndex = 5;
            this.licenseGroupBox.TabStop = false;
            this.machineCodeTextBox.Font = new System.Drawing.Font(LicenseStrings.Get(1494), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.machineCodeTextBox.ForeColor = System.Drawing.Color.Gray;
            this.machineCodeTextBox.Location = new System.Drawing.Point(60, 183);
            this.machineCodeTextBox.Name = LicenseStrings.Get(1576);
            this.machineCodeTextBox.ReadOnly = true;
            this.machineCodeTextBox.Size = new System.Drawing.Size(288, 22);
            this.machineCodeTextBox.TabIndex = 1;
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(72, 82);
            this.linkLabel.Name = LicenseStrings.Get(1372);
            this.linkLabel.Size = new System.Drawing.Size(77, 12);
            this.linkLabel.TabIndex = 12;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = LicenseStrings.Get(1396);
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
            this.buyButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buyButton.Location = new System.Drawing.Point(259, 255);
            this.buyButton.Name = LicenseStrings.Get(238);
            this.buyButton.Size = new System.Drawing.Size(89, 32);
            this.buyButton.TabIndex = 13;
            this.buyButton.Text = LicenseStrings.Get(980);
            this.buyButton.UseVisualStyleBackColor = true;
            this.buyButton.Click += new System.EventHandler(buyButton_Click);
            this.infoLabel.AutoSize = true;
            this.infoLabel.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.infoLabel.Location = new System.Drawing.Point(31, 82);
            this.infoLabel.Name = LicenseStrings.Get(1596);
            this.infoLabel.Size = new System.Drawing.Size(269, 84);
            this.infoLabel.TabIndex = 11;
            this.infoLabel.Text = LicenseStrings.Get(1612);
            this.codeCaptionLabel.AutoSize = true;
            this.codeCaptionLabel.Location = new System.Drawing.Point(13, 188);
            this.codeCaptionLabel.Name = LicenseStrings.Get(90);
            this.codeCaptionLabel.Size = new System.Drawing.Size(41, 48);
            this.codeCaptionLabel.TabIndex = 4;
            this.codeCaptionLabel.Text = LicenseStrings.Get(1424);
            this.hintLabel.AutoSize = true;
            this.hintLabel.Font = new System.Drawing.Font(LicenseStrings.Get(404), 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.hintLabel.Location = new System.Drawing.Point(29, 52);
            this.hintLabel.Name = LicenseStrings.Get(1454);
            this.hintLabel.Size = new System.Drawing.Size(149, 20);
            this.hintLabel.TabIndex = 10;
            this.hintLabel.Text = LicenseStrings.Get(1470);
            this.regCodeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.regCodeTextBox.Font = new System.Drawing.Font(LicenseStrings.Get(1494), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.regCodeTextBox.ForeColor = System.Drawing.Color.Black;
            this.regCodeTextBox.Location = new System.Drawing.Point(60, 220);
            this.regCodeTextBox.Name = LicenseStrings.Get(158);
            this.regCodeTextBox.Size = new System.Drawing.Size(288, 22);
            this.regCodeTextBox.TabIndex = 8;
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new System.Drawing.Font(LicenseStrings.Get(404), 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.headerLabel.Location = new System.Drawing.Point(21, 17);
            this.headerLabel.Name = LicenseStrings.Get(1502);
            this.headerLabel.Padding = new System.Windows.Forms.Padding(3);
            this.headerLabel.Size = new System.Drawing.Size(337, 26);
            this.headerLabel.TabIndex = 9;
            this.headerLabel.Text = LicenseStrings.Get(1518);
            this.headerLabel.Margin = new System.Windows.Forms.Padding(3);
            this.registerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.registerButton.Location = new System.Drawing.Point(60, 255);
            this.registerButton.Name = LicenseStrings.Get(266);
            this.registerButton.Size = new System.Drawing.Size(89, 32);
            this.registerButton.TabIndex = 4;
            this.registerButton.Text = LicenseStrings.Get(1568);
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new System.EventHandler(registerButton_Click);
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(183, 82);
            this.noteLabel.Name = LicenseStrings.Get(1340);
            this.noteLabel.Size = new System.Drawing.Size(77, 12);
            this.noteLabel.TabIndex = 14;
            this.noteLabel.Text = LicenseStrings.Get(1356);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 311);
            this.Controls.Add(this.licenseGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = LicenseStrings.Get(1806);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = LicenseStrings.Get(1824);
            this.licenseGroupBox.ResumeLayout(false);
            this.licenseGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private GroupBox licenseGroupBox;
        private LinkLabel linkLabel;
        private Button buyButton;
        private Label infoLabel;
        private Label codeCaptionLabel;
        private Label hintLabel;
        private TextBox regCodeTextBox;
        private Label headerLabel;
        private Button registerButton;
        private TextBox machineCodeTextBox;
        private Label noteLabel;
    }
}
