/*
 * Splash form; each NextDot call sets the loading message's trailing full-width dots to 1, 2, 3,
 * then 0, and repeats.
 */
using System.Windows.Forms;

namespace MyBackupRobo
{
    public partial class frmSplash : Form
    {
        private int dotCount = 0;

        public frmSplash()
        {
            InitializeComponent();
        }

        public void NextDot()
        {
            dotCount = dotCount + 1;
            if (dotCount > 3)
            {
                dotCount = 0;
            }
            Label2.Text = "設定を読み込んでいます" + new string('．', dotCount);
            // Repaints the label at once instead of waiting for the message loop.
            Label2.Refresh();
        }
    }
}
