using System.Drawing;
using System.Windows.Forms;

namespace MyBackupRobo
{
    /// <summary>
    /// バージョン情報。
    /// </summary>
    public class Form6 : Form
    {
        internal Label Label1;
        internal Label Label2;
        internal Button Button1;

        public Form6()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label1 = new Label();
            Label2 = new Label();
            Button1 = new Button();
            SuspendLayout();
            Label1.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Bold);
            Label1.Location = new Point(20, 20);
            Label1.Size = new Size(300, 28);
            Label1.Text = "BackupRobo";
            Label2.Location = new Point(22, 56);
            Label2.Size = new Size(300, 16);
            Label2.Text = "バージョン " + Module_Version.APP_VERSION;
            Button1.DialogResult = DialogResult.OK;
            Button1.Location = new Point(240, 84);
            Button1.Size = new Size(80, 27);
            Button1.Text = "OK";
            AcceptButton = Button1;
            ClientSize = new Size(340, 124);
            Controls.Add(Label1);
            Controls.Add(Label2);
            Controls.Add(Button1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form6";
            StartPosition = FormStartPosition.Manual;
            Text = Module_Version.MakeTitle("バージョン情報");
            ResumeLayout(false);
        }
    }
}
