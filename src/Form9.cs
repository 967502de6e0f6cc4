using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// バックアップ元の直下のフォルダ構成を前回の確認時と比べる。変更があれば一覧を表示し、
    /// OK でバックアップを開始、キャンセルで開始しない。
    /// </summary>
    public class Form9 : Form
    {
        internal Label Label1;
        internal ListBox ListBox1;
        internal Button Button1;
        internal Button Button2;

        public Form9()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 追加・削除されたフォルダを一覧に入れ、今回の構成を保存して、その件数を返す（0 = 変更なし）。
        /// 保存された一覧がない場合は、すべてのフォルダが追加として数えられる。
        /// </summary>
        public int RefreshApplicationList()
        {
            string listFile = Module1.dirSys + "\\folderlist.txt";

            string[] current = Directory.GetDirectories(Module1.pbBuSource).Select(Path.GetFileName).ToArray();
            string[] saved = File.Exists(listFile) ? File.ReadAllLines(listFile, new UTF8Encoding(false)) : new string[0];

            ListBox1.Items.Clear();
            foreach (string name in current.Except(saved, StringComparer.OrdinalIgnoreCase))
            {
                ListBox1.Items.Add("追加：" + name);
            }
            foreach (string name in saved.Except(current, StringComparer.OrdinalIgnoreCase))
            {
                ListBox1.Items.Add("削除：" + name);
            }

            File.WriteAllLines(listFile, current, new UTF8Encoding(false));

            return ListBox1.Items.Count;
        }

        private void InitializeComponent()
        {
            Label1 = new Label();
            ListBox1 = new ListBox();
            Button1 = new Button();
            Button2 = new Button();
            SuspendLayout();
            Label1.Location = new Point(12, 12);
            Label1.Size = new Size(420, 30);
            Label1.Text = "バックアップ元のフォルダ構成が変更されています。\r\n除外設定を確認してからバックアップを開始してください。";
            ListBox1.Location = new Point(12, 48);
            ListBox1.Size = new Size(420, 160);
            Button1.DialogResult = DialogResult.OK;
            Button1.Location = new Point(226, 220);
            Button1.Size = new Size(110, 27);
            Button1.Text = "バックアップ開始";
            Button2.DialogResult = DialogResult.Cancel;
            Button2.Location = new Point(342, 220);
            Button2.Size = new Size(90, 27);
            Button2.Text = "キャンセル";
            AcceptButton = Button1;
            CancelButton = Button2;
            ClientSize = new Size(444, 259);
            Controls.Add(Label1);
            Controls.Add(ListBox1);
            Controls.Add(Button1);
            Controls.Add(Button2);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form9";
            Text = Module_Version.MakeTitle("フォルダ構成の確認");
            ResumeLayout(false);
        }
    }
}
