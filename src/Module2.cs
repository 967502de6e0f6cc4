/*
 * Writes the default auto_bu.xml when it is missing, and starts a backup through buStart. buStart
 * reads the target and log paths and the run mode from Module1. It checks that the target drive or
 * network share exists, and on failure shows a message and Form3, then returns. Otherwise it locks
 * Form1's controls, resets the progress display and calls Module1.roboRead, but only when
 * BackgroundWorker1 is not busy.
 */
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static MyBackupRobo.Class1;
using static MyBackupRobo.Module1;

namespace MyBackupRobo
{
	[StandardModule()]
	internal sealed class Module2
	{
public static void auto_buFileCreate ()
		{
			string auto_bufn = "\\auto_bu.xml";
			// An existing file is kept as it is; the defaults are written only when the file is
			// absent.
			bool auto_bufe = File.Exists(dirSet + auto_bufn);
			
			//設定ファイル auto_bu.xml が存在していない場合
			if (!auto_bufe)
			{
				// With auto_bu 0, f1Load later turns on the hour and minute boxes; the default
				// time is 02:00.
				clsSettingSave2 data = new clsSettingSave2();
				data.auto_bu = 0;
				data.daily_hour = 2;
				data.daily_minute = 0;
				
				XmlSerializer s = new XmlSerializer(typeof(clsSettingSave2));
				
				// UTF-8 without a BOM, the same encoding the readers in Module1 use.
				using (StreamWriter sw = new StreamWriter(dirSet + auto_bufn, false, new UTF8Encoding(false)))
				{
					//シリアル化して書き出す（ファイルは自動で閉じる）
					s.Serialize(sw, data);
				}
			}
		}

		//【バックアップ開始コード】
public static void buStart()
		{
			// Set before the checks. Both early returns below put it back to 0, so it stays 1 only
			// when the run goes ahead.
			noClose = 1;

			//【保存先ルート】
			string targetRoot = Path.GetPathRoot(pbBuTarget);

			//【保存先ルート：有無判定】
			if ((targetRoot.Substring(0, 1) != @"\") && !Directory.Exists(targetRoot))
			{
				// The first character tells the two cases apart: a drive root such as "E:\" gives
				// "E" in the message, while a UNC root begins with "\".
				MessageBox.Show("【 " + targetRoot.Substring(0, 1) + " ドライブ 】が見つかりません！" + "\r\n" + "バックアップ先フォルダをもう一度ご確認ください！", "【 " + targetRoot.Substring(0, 1) + " ドライブ 】不明", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                //メイン画面と同じ位置に表示する
                Form f3 = new Form3();
                f3.Location = MyBackupRobo.My.MyProject.Forms.Form1.Location;

                // Form3 opens modally over Form1 at the same position, and this method waits until
                // it closes.
                f3.ShowDialog(MyBackupRobo.My.MyProject.Forms.Form1);

                noClose = 0;
                return;
			}
			else if (targetRoot.Substring(0, 1) == @"\" && !Directory.Exists(targetRoot))
			{
				// In the network case the whole root, e.g. "\\server\share", is shown in the
				// message.
				MessageBox.Show("ネットワークパスが見つかりません" + "\r\n" + "\r\n" + "　　　" + targetRoot + "\r\n" + "\r\n" + "バックアップ先フォルダをもう一度ご確認ください！", "【 " + targetRoot + " 】", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                //メイン画面と同じ位置に表示する
                Form f3 = new Form3();
                f3.Location = MyBackupRobo.My.MyProject.Forms.Form1.Location;

                f3.ShowDialog(MyBackupRobo.My.MyProject.Forms.Form1);

                noClose = 0;
                return;
			}
			
			// 時刻指定バックアップ (/daily) の時はウィンドウを表示しない（Form5=ロボコピー画面, Form1=メイン画面）
			if (CurrentRunMode != BackupRunMode.Daily)
			{
				// Form5 is the robocopy window; in Daily mode it stays hidden.
				MyBackupRobo.My.MyProject.Forms.Form5.Show();
				MyBackupRobo.My.MyProject.Forms.Form1.Activate();
				MyBackupRobo.My.MyProject.Forms.Form1.TopMost = true;
			}

			MyBackupRobo.My.MyProject.Forms.Form1.Label3.Visible = true;

			DirectoryInfo logDir = new DirectoryInfo(pbBuLog);

			MyBackupRobo.My.MyProject.Forms.Form1.MenuStrip1.Enabled = false;

			MyBackupRobo.My.MyProject.Forms.Form1.Button1.Enabled = true;
			MyBackupRobo.My.MyProject.Forms.Form1.Button3.Enabled = false;

			// When BackgroundWorker1 is busy, the lines above have still shown Form5 and changed
			// the buttons, but no robocopy run is started.
			if (!MyBackupRobo.My.MyProject.Forms.Form1.BackgroundWorker1.IsBusy)
			{
				MyBackupRobo.My.MyProject.Forms.Form1.cmbHour.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.cmbMinute.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.rdoStartupShutdown.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.rdoDailyBackup.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.Button2.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.cmd_bu.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.cmd_shuttdown.Enabled = false;

				MyBackupRobo.My.MyProject.Forms.Form1.ProgressBar1.Minimum = 0;
				MyBackupRobo.My.MyProject.Forms.Form1.ProgressBar1.Maximum = 100;
				MyBackupRobo.My.MyProject.Forms.Form1.ProgressBar1.Value = 0;
				MyBackupRobo.My.MyProject.Forms.Form1.Label1.Text = "0 %";

				if (MyBackupRobo.My.MyProject.Forms.Form1.Label1.Text == "0 %")
				{
					MyBackupRobo.My.MyProject.Forms.Form1.Label1.Text = "ファイルをチェックしています";
					MyBackupRobo.My.MyProject.Forms.Form1.Timer3.Interval = 1500;
					MyBackupRobo.My.MyProject.Forms.Form1.Timer3.Start();
				}


				// Returns at once; the end of the run arrives later through Form1.ws_Exited.
				roboRead();
			}

		}
	}
}
