using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// バックアップ中の状態表示ウィンドウ。完了・中止の処理が閉じる。
    /// </summary>
    public class Form5 : Form
    {
        internal Label Label1;
        internal ProgressBar ProgressBar1;

        public Form5()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label1 = new Label();
            ProgressBar1 = new ProgressBar();
            SuspendLayout();
            Label1.Location = new Point(20, 20);
            Label1.Size = new Size(320, 36);
            Label1.Text = "バックアップを実行しています。\r\n完了するまでしばらくお待ちください。";
            ProgressBar1.Location = new Point(20, 64);
            ProgressBar1.Size = new Size(320, 18);
            ProgressBar1.Style = ProgressBarStyle.Marquee;
            ClientSize = new Size(360, 100);
            ControlBox = false;
            Controls.Add(Label1);
            Controls.Add(ProgressBar1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "Form5";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Module_Version.MakeTitle("バックアップ中");
            ResumeLayout(false);
        }
    }
}
