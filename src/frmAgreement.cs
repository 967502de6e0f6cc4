using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// 利用規約。同意する = OK、同意しない = Cancel。
    /// </summary>
    public class frmAgreement : Form
    {
        internal TextBox txtTerms;
        internal Button cmdAgree;
        internal Button cmdDisagree;

        public frmAgreement()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtTerms = new TextBox();
            cmdAgree = new Button();
            cmdDisagree = new Button();
            SuspendLayout();
            txtTerms.Location = new Point(12, 12);
            txtTerms.Multiline = true;
            txtTerms.ReadOnly = true;
            txtTerms.ScrollBars = ScrollBars.Vertical;
            txtTerms.Size = new Size(460, 250);
            txtTerms.Text = "BackupRobo 利用規約\r\n\r\n"
                + "1. 本ソフトウェアは、指定したフォルダを指定したバックアップ先へ複製します。\r\n"
                + "2. バックアップ先にあってバックアップ元にないファイルは削除されます（ミラーリング）。\r\n"
                + "3. 無料試用期間は試用開始日から14日間です。期間終了後はライセンス認証が必要です。\r\n"
                + "4. 本ソフトウェアの使用により生じたいかなる損害についても、作者は責任を負いません。\r\n"
                + "5. 本ソフトウェアの複製、改変、再配布、リバースエンジニアリングを禁止します。\r\n\r\n"
                + "上記の内容に同意いただける場合は［同意する］を押してください。";
            cmdAgree.DialogResult = DialogResult.OK;
            cmdAgree.Location = new Point(276, 274);
            cmdAgree.Size = new Size(95, 27);
            cmdAgree.Text = "同意する";
            cmdDisagree.DialogResult = DialogResult.Cancel;
            cmdDisagree.Location = new Point(377, 274);
            cmdDisagree.Size = new Size(95, 27);
            cmdDisagree.Text = "同意しない";
            CancelButton = cmdDisagree;
            ClientSize = new Size(484, 313);
            Controls.Add(txtTerms);
            Controls.Add(cmdAgree);
            Controls.Add(cmdDisagree);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAgreement";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("利用規約");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
