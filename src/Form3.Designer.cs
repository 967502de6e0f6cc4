using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    public partial class Form3
    {
        private System.ComponentModel.IContainer components = null;

        internal TabControl TabControl1;
        internal TabPage TabPage1;
        internal TabPage TabPage2;
        internal Label Label1;
        internal Label Label2;
        internal Label Label5;
        internal Label Label4;
        internal Label Label6;
        internal TextBox TextBox2;
        internal TextBox TextBox1;
        internal Label Label8;
        internal Label Label7;
        internal Label Label13;
        internal Button Button2;
        internal Button Button1;
        internal TextBox TextBox5;
        internal TextBox TextBox4;
        internal Button Button9;
        internal Button Button8;
        internal Button Button7;
        internal Button Button6;
        internal ListBox ListBox2;
        internal ListBox ListBox1;
        internal Button Button4;
        internal Button Button5;
        internal GroupBox GroupBox1;
        internal RadioButton rdoGeneration7;
        internal RadioButton rdoGeneration1;
        internal Label lblWeekly;
        internal Label Label9;
        internal Label Label10;
        internal Label lblDaily;

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Form3));
            TabControl1 = new TabControl();
            TabPage1 = new TabPage();
            GroupBox1 = new GroupBox();
            lblDaily = new Label();
            lblWeekly = new Label();
            rdoGeneration7 = new RadioButton();
            rdoGeneration1 = new RadioButton();
            Button2 = new Button();
            Button1 = new Button();
            TextBox5 = new TextBox();
            TextBox2 = new TextBox();
            TextBox1 = new TextBox();
            Label8 = new Label();
            Label6 = new Label();
            Label2 = new Label();
            Label1 = new Label();
            TabPage2 = new TabPage();
            TextBox4 = new TextBox();
            Button9 = new Button();
            Button8 = new Button();
            Button7 = new Button();
            Button6 = new Button();
            ListBox2 = new ListBox();
            ListBox1 = new ListBox();
            Label7 = new Label();
            Label13 = new Label();
            Label5 = new Label();
            Label4 = new Label();
            Button4 = new Button();
            Button5 = new Button();
            Label9 = new Label();
            Label10 = new Label();

            TextBox2.DragEnter += TextBox2_DragEnter;
            TextBox2.DragDrop += TextBox2_DragDrop;
            TextBox2.TextChanged += TextBox2_TextChanged;
            TextBox1.DragEnter += TextBox1_DragEnter;
            TextBox1.DragDrop += TextBox1_DragDrop;
            TextBox1.Leave += TextBox1_Leave;
            TextBox1.TextChanged += TextBox1_TextChanged;
            Button2.Click += Button2_Click_1;
            Button1.Click += Button1_Click_1;
            TextBox4.TextChanged += TextBox4_TextChanged;
            Button9.Click += Button9_Click;
            Button8.Click += Button8_Click;
            Button7.Click += Button7_Click;
            Button6.Click += Button6_Click;
            ListBox2.DragEnter += ListBox2_DragEnter;
            ListBox2.DragDrop += ListBox2_DragDrop;
            ListBox2.SelectedValueChanged += ListBox2_SelectedValueChanged;
            ListBox1.DragEnter += ListBox1_DragEnter;
            ListBox1.DragDrop += ListBox1_DragDrop;
            ListBox1.SelectedValueChanged += ListBox1_SelectedValueChanged;
            Button4.Click += Button4_Click;
            Button5.Click += Button5_Click;
            rdoGeneration1.CheckedChanged += rdoGeneration1_CheckedChanged;

            TabControl1.SuspendLayout();
            TabPage1.SuspendLayout();
            GroupBox1.SuspendLayout();
            TabPage2.SuspendLayout();
            SuspendLayout();
            //
            // TabControl1
            //
            TabControl1.Controls.Add(TabPage1);
            TabControl1.Controls.Add(TabPage2);
            TabControl1.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, 128);
            TabControl1.Location = new Point(6, 40);
            TabControl1.Name = "TabControl1";
            TabControl1.SelectedIndex = 0;
            TabControl1.Size = new Size(789, 365);
            TabControl1.TabIndex = 0;
            //
            // TabPage1
            //
            TabPage1.Controls.Add(GroupBox1);
            TabPage1.Controls.Add(Button2);
            TabPage1.Controls.Add(Button1);
            TabPage1.Controls.Add(TextBox5);
            TabPage1.Controls.Add(TextBox2);
            TabPage1.Controls.Add(TextBox1);
            TabPage1.Controls.Add(Label8);
            TabPage1.Controls.Add(Label6);
            TabPage1.Controls.Add(Label2);
            TabPage1.Controls.Add(Label1);
            TabPage1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            TabPage1.Location = new Point(4, 22);
            TabPage1.Name = "TabPage1";
            TabPage1.Padding = new Padding(3);
            TabPage1.Size = new Size(781, 339);
            TabPage1.TabIndex = 0;
            TabPage1.Text = "\u3000\u3000基本設定\u3000\u3000";
            TabPage1.UseVisualStyleBackColor = true;
            //
            // GroupBox1
            //
            GroupBox1.Controls.Add(lblDaily);
            GroupBox1.Controls.Add(lblWeekly);
            GroupBox1.Controls.Add(rdoGeneration7);
            GroupBox1.Controls.Add(rdoGeneration1);
            GroupBox1.Location = new Point(124, 146);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(456, 129);
            GroupBox1.TabIndex = 9;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "バックアップの保存方法";
            //
            // lblDaily
            //
            lblDaily.AutoSize = true;
            lblDaily.Location = new Point(32, 50);
            lblDaily.Name = "lblDaily";
            lblDaily.Size = new Size(250, 12);
            lblDaily.TabIndex = 11;
            lblDaily.Text = "（指定フォルダーに「Daily」フォルダーが作成されます）";
            lblDaily.Visible = false;
            //
            // lblWeekly
            //
            lblWeekly.AutoSize = true;
            lblWeekly.Location = new Point(32, 99);
            lblWeekly.Name = "lblWeekly";
            lblWeekly.Size = new Size(416, 12);
            lblWeekly.TabIndex = 10;
            lblWeekly.Text = "（指定フォルダーに「Weekly」フォルダーが作成され、曜日ごとのフォルダーに保存されます）";
            lblWeekly.Visible = false;
            //
            // rdoGeneration7
            //
            rdoGeneration7.AutoSize = true;
            rdoGeneration7.Location = new Point(10, 79);
            rdoGeneration7.Name = "rdoGeneration7";
            rdoGeneration7.Size = new Size(177, 16);
            rdoGeneration7.TabIndex = 1;
            rdoGeneration7.TabStop = true;
            rdoGeneration7.Text = "1週間分のバックアップを保存する";
            rdoGeneration7.UseVisualStyleBackColor = true;
            //
            // rdoGeneration1
            //
            rdoGeneration1.AutoSize = true;
            rdoGeneration1.Checked = true;
            rdoGeneration1.Location = new Point(10, 29);
            rdoGeneration1.Name = "rdoGeneration1";
            rdoGeneration1.Size = new Size(171, 16);
            rdoGeneration1.TabIndex = 0;
            rdoGeneration1.TabStop = true;
            rdoGeneration1.Text = "最新のバックアップのみ保存する";
            rdoGeneration1.UseVisualStyleBackColor = true;
            //
            // Button2
            //
            Button2.Location = new Point(510, 94);
            Button2.Name = "Button2";
            Button2.Size = new Size(70, 23);
            Button2.TabIndex = 8;
            Button2.Text = "参照";
            Button2.UseVisualStyleBackColor = true;
            //
            // Button1
            //
            Button1.Location = new Point(510, 54);
            Button1.Name = "Button1";
            Button1.Size = new Size(70, 23);
            Button1.TabIndex = 7;
            Button1.Text = "参照";
            Button1.UseVisualStyleBackColor = true;
            //
            // TextBox5
            //
            TextBox5.Location = new Point(130, 297);
            TextBox5.Name = "TextBox5";
            TextBox5.Size = new Size(29, 19);
            TextBox5.TabIndex = 6;
            TextBox5.Text = "7";
            TextBox5.TextAlign = HorizontalAlignment.Right;
            //
            // TextBox2
            //
            TextBox2.AllowDrop = true;
            TextBox2.Location = new Point(221, 96);
            TextBox2.Name = "TextBox2";
            TextBox2.Size = new Size(283, 19);
            TextBox2.TabIndex = 5;
            //
            // TextBox1
            //
            TextBox1.AllowDrop = true;
            TextBox1.Location = new Point(221, 58);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new Size(283, 19);
            TextBox1.TabIndex = 4;
            //
            // Label8
            //
            Label8.AutoSize = true;
            Label8.Location = new Point(162, 301);
            Label8.Name = "Label8";
            Label8.Size = new Size(160, 12);
            Label8.TabIndex = 3;
            Label8.Text = "日より古いログファイルを削除する";
            //
            // Label6
            //
            Label6.AutoSize = true;
            Label6.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label6.Location = new Point(219, 24);
            Label6.Name = "Label6";
            Label6.Size = new Size(269, 12);
            Label6.TabIndex = 2;
            Label6.Text = "バクアップ元、バックアップ先のフォルダーを指定してください";
            //
            // Label2
            //
            Label2.AutoSize = true;
            Label2.Location = new Point(122, 99);
            Label2.Name = "Label2";
            Label2.Size = new Size(67, 12);
            Label2.TabIndex = 1;
            Label2.Text = "バックアップ先";
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Location = new Point(122, 61);
            Label1.Name = "Label1";
            Label1.Size = new Size(67, 12);
            Label1.TabIndex = 0;
            Label1.Text = "バックアップ元";
            //
            // TabPage2
            //
            TabPage2.Controls.Add(TextBox4);
            TabPage2.Controls.Add(Button9);
            TabPage2.Controls.Add(Button8);
            TabPage2.Controls.Add(Button7);
            TabPage2.Controls.Add(Button6);
            TabPage2.Controls.Add(ListBox2);
            TabPage2.Controls.Add(ListBox1);
            TabPage2.Controls.Add(Label7);
            TabPage2.Controls.Add(Label13);
            TabPage2.Controls.Add(Label5);
            TabPage2.Controls.Add(Label4);
            TabPage2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            TabPage2.Location = new Point(4, 22);
            TabPage2.Name = "TabPage2";
            TabPage2.Padding = new Padding(3);
            TabPage2.Size = new Size(781, 339);
            TabPage2.TabIndex = 1;
            TabPage2.Text = "\u3000\u3000除外設定\u3000\u3000";
            TabPage2.UseVisualStyleBackColor = true;
            //
            // TextBox4
            //
            TextBox4.Location = new Point(32, 293);
            TextBox4.Name = "TextBox4";
            TextBox4.Size = new Size(456, 19);
            TextBox4.TabIndex = 12;
            //
            // Button9
            //
            Button9.Enabled = false;
            Button9.Location = new Point(652, 167);
            Button9.Name = "Button9";
            Button9.Size = new Size(70, 19);
            Button9.TabIndex = 11;
            Button9.Text = "削除";
            Button9.UseVisualStyleBackColor = true;
            //
            // Button8
            //
            Button8.Location = new Point(652, 144);
            Button8.Name = "Button8";
            Button8.Size = new Size(70, 19);
            Button8.TabIndex = 10;
            Button8.Text = "追加";
            Button8.UseVisualStyleBackColor = true;
            //
            // Button7
            //
            Button7.Enabled = false;
            Button7.Location = new Point(652, 38);
            Button7.Name = "Button7";
            Button7.Size = new Size(70, 19);
            Button7.TabIndex = 9;
            Button7.Text = "削除";
            Button7.UseVisualStyleBackColor = true;
            //
            // Button6
            //
            Button6.Location = new Point(652, 15);
            Button6.Name = "Button6";
            Button6.Size = new Size(70, 19);
            Button6.TabIndex = 8;
            Button6.Text = "追加";
            Button6.UseVisualStyleBackColor = true;
            //
            // ListBox2
            //
            ListBox2.AllowDrop = true;
            ListBox2.FormattingEnabled = true;
            ListBox2.ItemHeight = 12;
            ListBox2.Location = new Point(129, 143);
            ListBox2.Name = "ListBox2";
            ListBox2.Size = new Size(506, 112);
            ListBox2.TabIndex = 7;
            //
            // ListBox1
            //
            ListBox1.AllowDrop = true;
            ListBox1.FormattingEnabled = true;
            ListBox1.ItemHeight = 12;
            ListBox1.Location = new Point(129, 15);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new Size(506, 112);
            ListBox1.TabIndex = 6;
            //
            // Label7
            //
            Label7.AutoSize = true;
            Label7.Location = new Point(30, 319);
            Label7.Name = "Label7";
            Label7.Size = new Size(149, 12);
            Label7.TabIndex = 5;
            Label7.Text = "指定方法\u3000例 )\u3000*.tmp;*.DAT";
            //
            // Label13
            //
            Label13.AutoSize = true;
            Label13.Location = new Point(30, 276);
            Label13.Name = "Label13";
            Label13.Size = new Size(403, 12);
            Label13.TabIndex = 4;
            Label13.Text = "以下の拡張子のファイルを除外\u3000\u3000セミコロン( ; )で区切ります\u3000( ワイルドカード指定 )";
            //
            // Label5
            //
            Label5.AutoSize = true;
            Label5.Location = new Point(30, 144);
            Label5.Name = "Label5";
            Label5.Size = new Size(82, 12);
            Label5.TabIndex = 2;
            Label5.Text = "除外するファイル";
            //
            // Label4
            //
            Label4.AutoSize = true;
            Label4.Location = new Point(30, 15);
            Label4.Name = "Label4";
            Label4.Size = new Size(83, 12);
            Label4.TabIndex = 1;
            Label4.Text = "除外するフォルダ";
            //
            // Button4
            //
            Button4.Enabled = false;
            Button4.Location = new Point(272, 415);
            Button4.Name = "Button4";
            Button4.Size = new Size(75, 23);
            Button4.TabIndex = 1;
            Button4.Text = "設定を保存";
            Button4.UseVisualStyleBackColor = true;
            //
            // Button5
            //
            Button5.Location = new Point(380, 415);
            Button5.Name = "Button5";
            Button5.Size = new Size(75, 23);
            Button5.TabIndex = 2;
            Button5.Text = "キャンセル";
            Button5.UseVisualStyleBackColor = true;
            //
            // Label9
            //
            Label9.AutoSize = true;
            Label9.Location = new Point(236, 21);
            Label9.Name = "Label9";
            Label9.Size = new Size(263, 12);
            Label9.TabIndex = 3;
            Label9.Text = "ファイルやフォルダーはドラッグ＆ドロップで追加できます。";
            //
            // Label10
            //
            Label10.BorderStyle = BorderStyle.Fixed3D;
            Label10.Location = new Point(236, 38);
            Label10.Name = "Label10";
            Label10.Size = new Size(261, 1);
            Label10.TabIndex = 10;
            //
            // Form3
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(800, 450);
            Controls.Add(Label10);
            Controls.Add(Label9);
            Controls.Add(Button5);
            Controls.Add(Button4);
            Controls.Add(TabControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form3";
            StartPosition = FormStartPosition.CenterParent;
            Text = "環境設定\u3000ドラッグ＆ドロップで追加することができます";
            TabControl1.ResumeLayout(false);
            TabPage1.ResumeLayout(false);
            TabPage1.PerformLayout();
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            TabPage2.ResumeLayout(false);
            TabPage2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
