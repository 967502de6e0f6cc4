using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// ライセンス認証。認証に成功した場合だけライセンスを保存して OK を返す。失敗時は画面を閉じない。
    /// </summary>
    public class frmLicense : Form
    {
        internal Label lblKey;
        internal TextBox txtKey;
        internal Label lblMail;
        internal TextBox txtMail;
        internal Label lblSupportKey;
        internal TextBox txtSupportKey;
        internal Button cmdOK;
        internal Button cmdCancel;

        public frmLicense()
        {
            InitializeComponent();
        }

        private async void cmdOK_Click(object sender, EventArgs e)
        {
            cmdOK.Enabled = false;
            try
            {
                BRActivationResponse res = await BRActivation.ActivateAsync(txtKey.Text, txtMail.Text, BRMachine.GetPcId(), txtSupportKey.Text);

                if (res.Success)
                {
                    BRLicense.Save(res, txtMail.Text);
                    MessageBox.Show("ライセンス認証が完了しました。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.OK;
                    return;
                }

                // サポートキーを求められた場合は入力欄を表示する
                if (res.RequiresSupportKey)
                {
                    lblSupportKey.Visible = true;
                    txtSupportKey.Visible = true;
                }

                MessageBox.Show(res.Message, "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message, "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show("認証サーバーに接続できませんでした。\r\n\r\n" + ex.Message, "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                cmdOK.Enabled = true;
            }
        }

        private void InitializeComponent()
        {
            lblKey = new Label();
            txtKey = new TextBox();
            lblMail = new Label();
            txtMail = new TextBox();
            lblSupportKey = new Label();
            txtSupportKey = new TextBox();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();
            lblKey.Location = new Point(20, 24);
            lblKey.Size = new Size(110, 16);
            lblKey.Text = "ライセンスキー";
            txtKey.Location = new Point(136, 20);
            txtKey.Size = new Size(260, 19);
            lblMail.Location = new Point(20, 56);
            lblMail.Size = new Size(110, 16);
            lblMail.Text = "メールアドレス";
            txtMail.Location = new Point(136, 52);
            txtMail.Size = new Size(260, 19);
            lblSupportKey.Location = new Point(20, 88);
            lblSupportKey.Size = new Size(110, 16);
            lblSupportKey.Text = "サポートキー";
            lblSupportKey.Visible = false;
            txtSupportKey.Location = new Point(136, 84);
            txtSupportKey.Size = new Size(260, 19);
            txtSupportKey.Visible = false;
            cmdOK.Location = new Point(210, 120);
            cmdOK.Size = new Size(90, 27);
            cmdOK.Text = "認証する";
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(306, 120);
            cmdCancel.Size = new Size(90, 27);
            cmdCancel.Text = "キャンセル";
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(420, 164);
            Controls.Add(lblKey);
            Controls.Add(txtKey);
            Controls.Add(lblMail);
            Controls.Add(txtMail);
            Controls.Add(lblSupportKey);
            Controls.Add(txtSupportKey);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmLicense";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("ライセンス認証");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
