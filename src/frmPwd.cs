/*
 * Shows a fixed-size modal dialog that asks for the Windows logon password needed for automatic
 * backups and reports the choice through PasswordText, NoPassword and DialogResult. Construction
 * resets both result properties and builds the controls; assigning each button through its
 * property attaches that button's Click handler. OK with NoPassword false carries the typed
 * password, OK with NoPassword true carries an empty one after a confirmation prompt, and Cancel
 * resets both values.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MyBackupRobo {
    [DesignerGenerated()]
    public class frmPwd : Form {

        /// <summary>
        /// Shown is hooked and the results are reset before InitializeComponent, which must assign
        /// the buttons through their properties, not the backing fields, or no Click handler would
        /// be attached.
        /// </summary>
        public frmPwd() {
            Shown += new EventHandler(frmPwd_Shown);
            PasswordText = "";
            NoPassword = false;
            InitializeComponent();
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            // base.Dispose sits in finally so the form itself is still disposed if disposing the
            // components container throws.
            try {
                if (disposing && components != null) {
                    components.Dispose();
                }
            }
            finally {
                base.Dispose(disposing);
            }
        }

        //Windows フォーム デザイナで必要です。
        private IContainer components;

        /// <summary>
        /// Backing fields for the designer-built controls; the same-named properties below are the
        /// only intended way to set them.
        /// </summary>
        [AccessedThroughProperty("lblMsg")]
        private Label _lblMsg;

        [AccessedThroughProperty("lblPwd")]
        private Label _lblPwd;

        [AccessedThroughProperty("txtPwd")]
        private TextBox _txtPwd;

        [AccessedThroughProperty("lblPin")]
        private Label _lblPin;

        [AccessedThroughProperty("cmdOK")]
        private Button _cmdOK;

        [AccessedThroughProperty("cmdCan")]
        private Button _cmdCan;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        [AccessedThroughProperty("cmdNoPwd")]
        private Button _cmdNoPwd;

        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        //メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
        //Windows フォーム デザイナを使用して変更できます。  
        //コード エディタを使用して変更しないでください。
        [DebuggerStepThrough()]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPwd));
            lblMsg = new Label();
            lblPwd = new Label();
            txtPwd = new TextBox();
            lblPin = new Label();
            cmdOK = new Button();
            cmdCan = new Button();
            Label1 = new Label();
            Label2 = new Label();
            Label3 = new Label();
            cmdNoPwd = new Button();
            Label4 = new Label();
            SuspendLayout();
            // 
            // lblMsg
            // 
            lblMsg.AutoSize = true;
            lblMsg.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            lblMsg.Location = new Point(51, 25);
            lblMsg.Name = "lblMsg";
            lblMsg.Size = new Size(370, 13);
            lblMsg.TabIndex = 0;
            lblMsg.Text = "指定した時刻に、サインアウト中でも自動でバックアップを実行するため、";
            // 
            // lblPwd
            // 
            lblPwd.AutoSize = true;
            lblPwd.Location = new Point(66, 108);
            lblPwd.Name = "lblPwd";
            lblPwd.Size = new Size(56, 12);
            lblPwd.TabIndex = 1;
            lblPwd.Text = " パスワード";
            // 
            // txtPwd
            // 
            txtPwd.Location = new Point(128, 105);
            txtPwd.Name = "txtPwd";
            txtPwd.Size = new Size(277, 19);
            txtPwd.TabIndex = 2;
            txtPwd.UseSystemPasswordChar = true;
            // 
            // lblPin
            // 
            lblPin.AutoSize = true;
            lblPin.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            lblPin.Location = new Point(125, 136);
            lblPin.Name = "lblPin";
            lblPin.Size = new Size(215, 13);
            lblPin.TabIndex = 3;
            lblPin.Text = "※ Windows HelloのPINではありません。";
            // 
            // cmdOK
            // 
            cmdOK.Location = new Point(93, 232);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(98, 23);
            cmdOK.TabIndex = 4;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCan
            // 
            cmdCan.DialogResult = DialogResult.Cancel;
            cmdCan.Location = new Point(308, 232);
            cmdCan.Name = "cmdCan";
            cmdCan.Size = new Size(98, 23);
            cmdCan.TabIndex = 5;
            cmdCan.Text = "キャンセル";
            cmdCan.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label1.Location = new Point(52, 44);
            Label1.Name = "Label1";
            Label1.Size = new Size(223, 13);
            Label1.TabIndex = 6;
            Label1.Text = "Windowsのログオンパスワードが必要です。";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label2.Location = new Point(70, 171);
            Label2.Name = "Label2";
            Label2.Size = new Size(309, 13);
            Label2.TabIndex = 7;
            Label2.Text = "※ 入力したパスワードは自動起動の設定にのみ使用され、";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label3.Location = new Point(87, 189);
            Label3.Name = "Label3";
            Label3.Size = new Size(184, 13);
            Label3.TabIndex = 8;
            Label3.Text = "BackupRoboには保存されません。";
            // 
            // cmdNoPwd
            // 
            cmdNoPwd.Location = new Point(200, 232);
            cmdNoPwd.Name = "cmdNoPwd";
            cmdNoPwd.Size = new Size(98, 23);
            cmdNoPwd.TabIndex = 9;
            cmdNoPwd.Text = "パスワードなし";
            cmdNoPwd.UseVisualStyleBackColor = true;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new Point(53, 70);
            Label4.Name = "Label4";
            Label4.Size = new Size(353, 12);
            Label4.TabIndex = 10;
            Label4.Text = "※ パスワードを設定していない場合は［パスワードなし］を選択してください。";
            // 
            // frmPwd
            // 
            AcceptButton = cmdOK;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCan;
            ClientSize = new Size(504, 281);
            Controls.Add(Label4);
            Controls.Add(cmdNoPwd);
            Controls.Add(Label3);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(cmdCan);
            Controls.Add(cmdOK);
            Controls.Add(lblPin);
            Controls.Add(txtPwd);
            Controls.Add(lblPwd);
            Controls.Add(lblMsg);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmPwd";
            StartPosition = FormStartPosition.CenterParent;
            Text = "BackupRobo - Windowsログオンパスワード";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual Label lblMsg {
            get {
                return _lblMsg;
            }

            // Synchronized makes each setter lock on the form instance while it swaps the field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblMsg = value;
            }
        }

        internal virtual Label lblPwd {
            get {
                return _lblPwd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblPwd = value;
            }
        }

        internal virtual TextBox txtPwd {
            get {
                return _txtPwd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _txtPwd = value;
            }
        }

        internal virtual Label lblPin {
            get {
                return _lblPin;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblPin = value;
            }
        }

        internal virtual Button cmdOK {
            get {
                return _cmdOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // The handler is removed from the old button before the new one is stored and
                // added to it afterwards, so replacing the button moves the handler rather than
                // leaving it on both; assigning null only detaches it.
                EventHandler value2 = cmdOK_Click;
                Button cmdOK = _cmdOK;
                if (cmdOK != null) {
                    cmdOK.Click -= value2;
                }

                _cmdOK = value;
                cmdOK = _cmdOK;
                if (cmdOK != null) {
                    cmdOK.Click += value2;
                }
            }
        }

        internal virtual Button cmdCan {
            get {
                return _cmdCan;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same detach-then-attach swap as cmdOK, for the cancel handler; Escape reaches it
                // too because the form's CancelButton is this button.
                EventHandler value2 = cmdCan_Click;
                Button cmdCan = _cmdCan;
                if (cmdCan != null) {
                    cmdCan.Click -= value2;
                }

                _cmdCan = value;
                cmdCan = _cmdCan;
                if (cmdCan != null) {
                    cmdCan.Click += value2;
                }
            }
        }

        internal virtual Label Label1 {
            get {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label1 = value;
            }
        }

        internal virtual Label Label2 {
            get {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label2 = value;
            }
        }

        internal virtual Label Label3 {
            get {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label3 = value;
            }
        }

        internal virtual Button cmdNoPwd {
            get {
                return _cmdNoPwd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same swap as cmdOK, for the no-password handler.
                EventHandler value2 = cmdNoPwd_Click;
                Button cmdNoPwd = _cmdNoPwd;
                if (cmdNoPwd != null) {
                    cmdNoPwd.Click -= value2;
                }

                _cmdNoPwd = value;
                cmdNoPwd = _cmdNoPwd;
                if (cmdNoPwd != null) {
                    cmdNoPwd.Click += value2;
                }
            }
        }

        internal virtual Label Label4 {
            get {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Label4 = value;
            }
        }

        /// <summary>
        /// Holds the typed password in plain text; empty after construction, Cancel or a
        /// no-password choice.
        /// </summary>
        private string _PasswordText;

        /// <summary>
        /// True only after the no-password choice is confirmed.
        /// </summary>
        private bool _NoPassword;

        public string PasswordText {
            get {
                return _PasswordText;
            }

            set {
                _PasswordText = value;
            }
        }

        public bool NoPassword {
            get {
                return _NoPassword;
            }

            set {
                _NoPassword = value;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            // Binary compare against an empty string; only an empty box is rejected, so a password
            // of a single space passes.
            if (Operators.CompareString(txtPwd.Text, "", false) == 0) {
                MessageBox.Show("Windowsのログオンパスワードを入力してください。", "BackupRobo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtPwd.Focus();
                return;
            }

            // Results are stored before closing so they are already set when ShowDialog returns to
            // the caller.
            PasswordText = txtPwd.Text;
            NoPassword = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdNoPwd_Click(object sender, EventArgs e) {
            // Answering No leaves the dialog open with the results and the text box unchanged.
            DialogResult dialogResult = MessageBox.Show("Windowsのログオンパスワードを使用しない場合、\r\nサインアウト中はバックアップを実行できません。\r\n\r\nログオン中およびスリープ中は、\r\n指定した時刻にバックアップを実行します。\r\n\r\nこの設定でよろしいですか？", "パスワードなしで設定", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Yes still returns OK, so a caller tells this case apart from a typed password only
            // by NoPassword being true.
            if (dialogResult == DialogResult.Yes) {
                PasswordText = "";
                NoPassword = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cmdCan_Click(object sender, EventArgs e) {
            // Clearing here matters when the same instance is shown again, since an earlier OK
            // would otherwise leave its password and flag readable after a Cancel.
            PasswordText = "";
            NoPassword = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs on each display of the form, emptying the box and giving it focus; the result
        /// properties are not reset here.
        /// </summary>
        private void frmPwd_Shown(object sender, EventArgs e) {
            txtPwd.Clear();
            txtPwd.Focus();
        }
    }
}
