using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSplash : global::System.Windows.Forms.Form
    {
        //フォームは、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private global::System.ComponentModel.IContainer components;

        // メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
        // Windows フォーム デザイナを使用して変更できます。  
        // コード エディターを使って変更しないでください。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::MyBackupRobo.frmSplash));
            this.Label1 = new global::System.Windows.Forms.Label();
            this.Label2 = new global::System.Windows.Forms.Label();
            this.Timer1 = new global::System.Windows.Forms.Timer(this.components);
            this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
            this.Label3 = new global::System.Windows.Forms.Label();
            this.Label4 = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            //
            //Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.BackColor = global::System.Drawing.Color.Transparent;
            this.Label1.Font = new global::System.Drawing.Font("MS UI Gothic", 21.75F, (global::System.Drawing.FontStyle)(global::System.Drawing.FontStyle.Bold), global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label1.ForeColor = global::System.Drawing.Color.FromArgb(31, 58, 95); // 濃紺（ベース固定）
            this.Label1.Location = new global::System.Drawing.Point(212, 97);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(174, 29);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "BackupRobo";
            this.Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            //
            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.BackColor = global::System.Drawing.Color.Transparent;
            this.Label2.Font = new global::System.Drawing.Font("MS UI Gothic", 9.75F, (global::System.Drawing.FontStyle)(global::System.Drawing.FontStyle.Regular), global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label2.ForeColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            this.Label2.Location = new global::System.Drawing.Point(177, 212);
            this.Label2.Name = "Label2";
            this.Label2.Size = new global::System.Drawing.Size(135, 13);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "設定を読み込んでいます";
            //
            //Timer1
            //
            this.Timer1.Enabled = true;
            this.Timer1.Interval = 1000;
            //
            //PictureBox1
            //
            this.PictureBox1.Image = global::MyBackupRobo.My.Resources.Resources.backuprobo_img;
            this.PictureBox1.Location = new global::System.Drawing.Point(126, 84);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new global::System.Drawing.Size(64, 64);
            this.PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PictureBox1.TabIndex = 2;
            this.PictureBox1.TabStop = false;
            this.PictureBox1.BackColor = global::System.Drawing.Color.Transparent;
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.BackColor = global::System.Drawing.Color.Transparent;
            this.Label3.Font = new global::System.Drawing.Font("MS UI Gothic", 14.25F, (global::System.Drawing.FontStyle)(global::System.Drawing.FontStyle.Bold), global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label3.ForeColor = global::System.Drawing.Color.DimGray;
            this.Label3.Location = new global::System.Drawing.Point(309, 129);
            this.Label3.Name = "Label3";
            this.Label3.Size = new global::System.Drawing.Size(73, 19);
            this.Label3.TabIndex = 3;
            this.Label3.Text = "Ver.2.0";
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.BackColor = global::System.Drawing.Color.Transparent;
            this.Label4.Font = new global::System.Drawing.Font("MS UI Gothic", 11.25F, (global::System.Drawing.FontStyle)(global::System.Drawing.FontStyle.Bold), global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label4.ForeColor = global::System.Drawing.Color.FromArgb(85, 85, 85);
            this.Label4.Location = new global::System.Drawing.Point(61, 34);
            this.Label4.Name = "Label4";
            this.Label4.Size = new global::System.Drawing.Size(390, 15);
            this.Label4.TabIndex = 4;
            this.Label4.Text = "あなたの大切なデータを守りたい！　安全・確実なバックアップ";
            //
            //frmSplash
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6.0F, 12.0F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.FromArgb(247, 249, 252); // 薄い青グレー（ベース）
            this.ClientSize = new global::System.Drawing.Size(504, 281);
            this.ControlBox = false;
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.PictureBox1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplash";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private global::System.Windows.Forms.Label _Label1;

        internal virtual global::System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private global::System.Windows.Forms.Label _Label2;

        internal virtual global::System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private global::System.Windows.Forms.Timer _Timer1;

        internal virtual global::System.Windows.Forms.Timer Timer1
        {
            get
            {
                return _Timer1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Timer1 = value;
            }
        }

        private global::System.Windows.Forms.PictureBox _PictureBox1;

        internal virtual global::System.Windows.Forms.PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        private global::System.Windows.Forms.Label _Label3;

        internal virtual global::System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private global::System.Windows.Forms.Label _Label4;

        internal virtual global::System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }
    }
}
