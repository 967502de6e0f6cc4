/*
 * Dialog shown once the free trial has ended. The license button sets SelectedMode to License and
 * closes with OK. The exit button, or Esc through CancelButton, closes with Cancel and leaves
 * SelectedMode at its Exit default, so a window closed any other way also counts as exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// 無料試用期間の終了：ライセンス認証へ進むか、アプリケーションを終了する。
    /// </summary>
    public class frmTrialExpired : Form
    {
        public enum ExpiredMode
        {
            License,
            Exit
        }

        public ExpiredMode SelectedMode = ExpiredMode.Exit;

        internal Label lblMsg;
        internal Button cmdLicense;
        internal Button cmdExit;

        public frmTrialExpired()
        {
            InitializeComponent();
        }

        private void cmdLicense_Click(object sender, EventArgs e)
        {
            SelectedMode = ExpiredMode.License;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblMsg = new Label();
            cmdLicense = new Button();
            cmdExit = new Button();
            SuspendLayout();
            lblMsg.Location = new Point(20, 20);
            lblMsg.Size = new Size(380, 60);
            lblMsg.Text = "無料試用期間が終了しました。\r\n\r\n引き続きご利用いただくには、ライセンス認証を行ってください。";
            cmdLicense.Location = new Point(40, 96);
            cmdLicense.Size = new Size(160, 30);
            cmdLicense.Text = "ライセンス認証する";
            cmdLicense.Click += new EventHandler(cmdLicense_Click);
            cmdExit.DialogResult = DialogResult.Cancel;
            cmdExit.Location = new Point(220, 96);
            cmdExit.Size = new Size(160, 30);
            cmdExit.Text = "終了する";
            CancelButton = cmdExit;
            ClientSize = new Size(420, 146);
            Controls.Add(lblMsg);
            Controls.Add(cmdLicense);
            Controls.Add(cmdExit);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTrialExpired";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("無料試用期間の終了");
            ResumeLayout(false);
        }
    }
}
