/*
 * Fixed dialog confirming that the daily backup is scheduled. SetMessage must be called before it
 * is shown, or the label stays empty. OK, which Enter also presses, closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// 毎日バックアップの設定完了のお知らせ。OK で閉じる。
    /// </summary>
    public class frmMessage : Form
    {
        internal Label lblMsg;
        internal Button cmdOK;

        public frmMessage()
        {
            InitializeComponent();
        }

        public void SetMessage(int hour, int minute)
        {
            // Both parts are zero-padded, e.g. hour 3 and minute 5 read 03:05.
            lblMsg.Text = "毎日バックアップを設定しました。\r\n\r\n毎日 " + hour.ToString("00") + ":" + minute.ToString("00")
                + " にバックアップを実行します。\r\n（パソコンはシャットダウンされません）";
        }

        private void InitializeComponent()
        {
            lblMsg = new Label();
            cmdOK = new Button();
            SuspendLayout();
            lblMsg.Location = new Point(20, 20);
            lblMsg.Size = new Size(340, 70);
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(150, 100);
            cmdOK.Size = new Size(80, 27);
            cmdOK.Text = "OK";
            AcceptButton = cmdOK;
            ClientSize = new Size(380, 140);
            Controls.Add(lblMsg);
            Controls.Add(cmdOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMessage";
            StartPosition = FormStartPosition.CenterParent;
            Text = Module_Version.MakeTitle("毎日バックアップ");
            ResumeLayout(false);
        }
    }
}
