/*
 * First-start dialog offering a free trial or license activation. Each button stores its choice in
 * SelectedMode and closes with OK. There is no cancel button, so closing the window gives Cancel
 * while SelectedMode still holds Trial, the enum default. Only an OK result therefore means a
 * button was actually chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// 初回起動時の選択：無料で試用する、またはライセンス認証する。閉じた場合は Cancel。
    /// </summary>
    public class frmTrialStart : Form
    {
        public enum StartMode
        {
            Trial,
            License
        }

        public StartMode SelectedMode;

        internal Label lblMsg;
        internal Button cmdTrial;
        internal Button cmdLicense;

        public frmTrialStart()
        {
            InitializeComponent();
        }

        private void cmdTrial_Click(object sender, EventArgs e)
        {
            SelectedMode = StartMode.Trial;
            DialogResult = DialogResult.OK;
        }

        private void cmdLicense_Click(object sender, EventArgs e)
        {
            SelectedMode = StartMode.License;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblMsg = new Label();
            cmdTrial = new Button();
            cmdLicense = new Button();
            SuspendLayout();
            lblMsg.Location = new Point(20, 20);
            lblMsg.Size = new Size(380, 60);
            lblMsg.Text = "BackupRobo をご利用いただきありがとうございます。\r\n\r\n14日間の無料試用を開始するか、ライセンス認証を行ってください。";
            cmdTrial.Location = new Point(40, 96);
            cmdTrial.Size = new Size(160, 30);
            cmdTrial.Text = "無料で試用する";
            cmdTrial.Click += new EventHandler(cmdTrial_Click);
            cmdLicense.Location = new Point(220, 96);
            cmdLicense.Size = new Size(160, 30);
            cmdLicense.Text = "ライセンス認証する";
            cmdLicense.Click += new EventHandler(cmdLicense_Click);
            ClientSize = new Size(420, 146);
            Controls.Add(lblMsg);
            Controls.Add(cmdTrial);
            Controls.Add(cmdLicense);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTrialStart";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("ようこそ");
            ResumeLayout(false);
        }
    }
}
