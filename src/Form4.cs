using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// バックアップの履歴：ログフォルダのログを新しい順に一覧し、選んだログを表示する。
    /// RadioButton1 はすべての行、RadioButton2 は失敗を報告する行だけを表示する。
    /// </summary>
    public class Form4 : Form
    {
        internal ListBox ListBox1;
        internal TextBox TextBox1;
        internal RadioButton RadioButton1;
        internal RadioButton RadioButton2;
        internal Button Button1;

        public Form4()
        {
            Load += new EventHandler(Form4_Load);
            InitializeComponent();
        }

        private void Form4_Load(object sender, EventArgs e)
        {
            ListBox1.Items.Clear();

            if (Module1.pbBuLog == null || !Directory.Exists(Module1.pbBuLog))
            {
                return;
            }

            string[] files = Directory.GetFiles(Module1.pbBuLog, "*.log", SearchOption.TopDirectoryOnly);
            Array.Sort(files, flSort.CompareLastWriteTime);

            foreach (string file in files)
            {
                ListBox1.Items.Add(Path.GetFileName(file));
            }
        }

        private void ShowLog(object sender, EventArgs e)
        {
            if (ListBox1.SelectedItem == null)
            {
                TextBox1.Text = "";
                return;
            }

            // robocopy はコピーに失敗したファイルを「ERROR」の行で、種類の食い違いを「*MISMATCH」の行で報告する
            string[] lines = File.ReadAllLines(Path.Combine(Module1.pbBuLog, ListBox1.SelectedItem.ToString()), Encoding.Default);
            if (RadioButton2.Checked)
            {
                lines = lines.Where(line => line.Contains("ERROR") || line.IndexOf("*MISMATCH", StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            }

            TextBox1.Text = string.Join("\r\n", lines);
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            ListBox1 = new ListBox();
            TextBox1 = new TextBox();
            RadioButton1 = new RadioButton();
            RadioButton2 = new RadioButton();
            Button1 = new Button();
            SuspendLayout();
            ListBox1.Location = new Point(12, 12);
            ListBox1.Size = new Size(150, 400);
            ListBox1.SelectedIndexChanged += new EventHandler(ShowLog);
            RadioButton1.Checked = true;
            RadioButton1.Location = new Point(176, 12);
            RadioButton1.Size = new Size(120, 20);
            RadioButton1.Text = "すべて表示";
            RadioButton1.CheckedChanged += new EventHandler(ShowLog);
            RadioButton2.Location = new Point(300, 12);
            RadioButton2.Size = new Size(200, 20);
            RadioButton2.Text = "失敗したファイルのみ表示";
            RadioButton2.CheckedChanged += new EventHandler(ShowLog);
            TextBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            TextBox1.Location = new Point(176, 40);
            TextBox1.Multiline = true;
            TextBox1.ReadOnly = true;
            TextBox1.ScrollBars = ScrollBars.Both;
            TextBox1.Size = new Size(600, 372);
            TextBox1.WordWrap = false;
            Button1.Location = new Point(696, 420);
            Button1.Size = new Size(80, 27);
            Button1.Text = "閉じる";
            Button1.Click += new EventHandler(Button1_Click);
            CancelButton = Button1;
            ClientSize = new Size(790, 459);
            Controls.Add(ListBox1);
            Controls.Add(RadioButton1);
            Controls.Add(RadioButton2);
            Controls.Add(TextBox1);
            Controls.Add(Button1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "Form4";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("バックアップの履歴");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
