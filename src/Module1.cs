/*
 * Holds the backup program's shared state as static fields: the config folder paths under the
 * local application data folder, the backup settings loaded from XML, the robocopy exclusion
 * strings, and the run mode. f1Load reads the settings files through the XML readers, creates the
 * log and target folders, turns the exclusion lists and wildcards into quoted argument strings and
 * sets Form1's controls. roboRead then uses those fields to start robocopy in the background, so
 * f1Load has to run first. The other helpers run schtasks.exe and powercfg.exe to manage the daily
 * task and the wake timer, and add folder sizes, an adapter's MAC address and the weekday name.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO;
using System.Text;
using System.Globalization;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static MyBackupRobo.Class1;

namespace MyBackupRobo
{
	[StandardModule()]
	internal sealed class Module1
	{
/// <summary>
/// Seconds of the countdown before the shutdown.
/// </summary>
public const int TimeLimit = 180;
public const string WEB_HOME = "https://www.vendor.example/";
public const string WEB_SUPPORT = "https://www.vendor.example/support.html";
public static DateTime BackupStartTime;
public static DateTime BackupEndTime;
public static TimeSpan BackupElapsedTime;
public static System.Threading.Mutex appMutex;
/// <summary>
/// Every config path is built from this one, e.g. dirSet becomes
/// &lt;LocalApplicationData&gt;\BackupRobo\Config\Settings.
/// </summary>
public static string dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BackupRobo");
public static string dirConf = dirPath + "\\Config";
public static string dirSet = dirConf + "\\Settings";
public static string dirSys = dirConf + "\\Sys";
/// <summary>
/// Read by f1Load through SetObj for the source, target and log paths.
/// </summary>
public static string fn_budir = dirSet + "\\budir.xml";
public static string roboPidFile = dirSys + "\\robocopy.pid";
/// <summary>
/// roboRead checks this: the value 7 adds a weekday subfolder to the target; any other value uses
/// the target as it is.
/// </summary>
public static int buType = 1;
public static int buOnly = 0;
public static string pbBuSource;
public static string pbBuTarget;
public static string pbBuLog;
public static int buLogDel;
public static bool fStart = false;
public static int shutdownCount = 0;
/// <summary>
/// buStart sets this to 1 when a backup starts and puts it back to 0 when it returns early because
/// the target root is missing.
/// </summary>
public static int noClose = 0;
public static int maxLine = 0;
public static int maxLine2 = 0;
public static int maxLine3 = 0;
public static int buStop = 0;
public static bool HideOpenLogButton = false;
/// <summary>
/// Holds the raw semicolon-separated wildcards after loading; f1Load then replaces it with the
/// quoted form, while exWildSave keeps the raw text.
/// </summary>
public static string exWild;
/// <summary>
/// The leading space is needed because f1Load appends this string directly to the user's folder
/// list to build exDirArgs.
/// </summary>
public static string StandardExDir = " \"AppData\" \"$RECYCLE.BIN\" \"System Volume Information\"";
/// <summary>
/// Comes first in exFileArgs, so these file names are excluded whatever the user has set.
/// </summary>
public static string StandardExWild = " NTUSER.DAT*";
public static bool SkipAutoBackupOnce = false;
public static string exWildSave;
/// <summary>
/// Filled by f1Load: loadAry1 from exdir.xml (excluded folders) and loadAry2 from exfile.xml
/// (excluded files).
/// </summary>
public static clsSettingSave[] loadAry1;
public static clsSettingSave[] loadAry2;
/// <summary>
/// roboRead places exDirArgs after /XD and exFileArgs after /XF.
/// </summary>
public static string exDirArgs;
public static string exFileArgs;
/// <summary>
/// Loaded from auto_bu.xml; 0 turns on the hour and minute combo boxes in f1Load, and any other
/// value turns them off.
/// </summary>
public static int pbauto_bu;
public static int pbdaily_hour;
public static int pbdaily_minute;
public enum BackupRunMode
{
	Normal = 0,          // 通常起動
	StartupShutdown = 1, // 起動時にバックアップ → 完了後にシャットダウン
	Daily = 2            // タスクスケジューラから「/daily」で起動された時刻指定バックアップ
}
/// <summary>
/// buStart checks this: in Daily mode the robocopy window (Form5) is not shown.
/// </summary>
public static BackupRunMode CurrentRunMode = BackupRunMode.Normal;
public enum BackupResultType
{
	Success = 0,
	PartialSuccess = 1,
	Failed = 2
}
public static BackupResultType BackupResult = BackupResultType.Success;
#region 状態フラグ（更新中・二重起動）

// 状態定義
public static bool IsUpdating = false;
// 二重起動検知
public static bool IsDuplicate = false;
#endregion
/// <summary>
/// Reads the whole file at the given path as one array. A missing file or bad XML throws to the
/// caller, because nothing here catches it.
/// </summary>
public static clsSettingSave[] SetLoadAry(string ary)
		{
			XmlSerializer s = new XmlSerializer(typeof(clsSettingSave[]));
			// Reads the file as UTF-8 without a BOM.
			using StreamReader sr = new StreamReader(ary, new UTF8Encoding(false));
			clsSettingSave[] temp = (clsSettingSave[])s.Deserialize(sr);
			sr.Close();
			return temp;
		}

/// <summary>
/// Reads a single settings object; f1Load uses it for budir.xml.
/// </summary>
public static clsSettingSave SetObj(string ary2)
		{
			XmlSerializer s = new XmlSerializer(typeof(clsSettingSave));
			using StreamReader sr = new StreamReader(ary2, new UTF8Encoding(false));
			clsSettingSave temp = (clsSettingSave)s.Deserialize(sr);
			sr.Close();
			return temp;
		}

/// <summary>
/// Reads the settings from auto_bu.xml; Module2.auto_buFileCreate writes a default copy when the
/// file is missing.
/// </summary>
public static clsSettingSave2 SetObj2(string ary2)
		{
			XmlSerializer s = new XmlSerializer(typeof(clsSettingSave2));
			using StreamReader sr = new StreamReader(ary2, new UTF8Encoding(false));
			clsSettingSave2 temp = (clsSettingSave2)s.Deserialize(sr);
			sr.Close();
			return temp;
		}

/// <summary>
/// Directory.CreateDirectory also creates missing parent folders, so dirPath comes into being
/// together with Config. Sys is hidden only when this call creates it; an existing Sys folder keeps
/// its attributes.
/// </summary>
public static void DirCreate()
		{
			// 起動フォルダ内にファイルフォルダがなければ作成する
			if ((!Directory.Exists(dirConf)))
			{
				Directory.CreateDirectory(dirConf);
			}

			// 起動フォルダ【設定】にファイルフォルダがなければ作成する
			if ((!Directory.Exists(dirSet)))
			{
				Directory.CreateDirectory(dirSet);
			}

			// 起動フォルダ【sys】にファイルフォルダがなければ作成する
			if ((!Directory.Exists(dirSys)))
			{
				DirectoryInfo dirInfo = Directory.CreateDirectory(dirSys);
				dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;
			}
		}
public static void TargetDirCreate()
		{
			// Stops when no form of the app is active or the target is blank, so in those cases
			// the target folder is not created here.
			if (!((!(Form.ActiveForm == null) && !(pbBuTarget == null) && Strings.Trim(pbBuTarget) != "")))
				return;

			string dirDest = pbBuTarget;
			// The root must already exist. For "E:\Backup" the root is "E:\", so a missing drive
			// or unreachable share means nothing is created rather than an error.
			string rootDest = Path.GetPathRoot(dirDest);

			// パス・ネットワークパス有無判定
			if (!(!((rootDest == null)) && Strings.Trim(rootDest) != "" && Directory.Exists(rootDest)))
				return;

			// Access and I/O errors are swallowed, so the caller goes on even when the folder
			// could not be made.
			try
			{
				if (!Directory.Exists(dirDest))
				{
					Directory.CreateDirectory(dirDest);
				}
			}
			catch (UnauthorizedAccessException errUAEx)
			{
			}
			catch (IOException errIOEx)
			{
				// フォルダの作成に失敗しても何もしない
			}
		}

/// <summary>
/// Works like TargetDirCreate but without the active-form check, so it also runs when no window is
/// focused.
/// </summary>
public static void logDirCreate()
		{
			if (!((!((pbBuLog == null)) && Strings.Trim(pbBuLog) != "")))
				return;

			// ログフォルダ
			string rootLog = Path.GetPathRoot(pbBuLog);

			// パス・ネットワークパス有無判定
			if (!(!((rootLog == null)) && Strings.Trim(rootLog) != "" && Directory.Exists(rootLog)))
				return;

			try
			{
				if (!Directory.Exists(pbBuLog))
				{
					Directory.CreateDirectory(pbBuLog);
				}
			}
			catch (UnauthorizedAccessException errUAEx)
			{
			}
			catch (IOException errIOEx)
			{
				// フォルダの作成に失敗しても何もしない
			}
		}
		// MACアドレス取得
public static string PhisicalAdd()
		{
			// Only adapters that are up and not loopback or tunnel count. When several match, the
			// last one in the loop wins. The address comes out as bare hex digits, such as
			// "001122334455".
			NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
			
			string physicalAddress = null;
			
			foreach (NetworkInterface adapter in adapters)
			{
				if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && !(adapter.NetworkInterfaceType == NetworkInterfaceType.Tunnel))
				{
					physicalAddress = adapter.GetPhysicalAddress().ToString();
				}
			}
			
			return physicalAddress.ToString();
		}

		//曜日出力 フォルダに”Mon”と記載する
public static string sWeek()
		{
			DateTime dtNow = DateTime.Today; //現在日時を取得
			// A fixed en-US culture gives the same names whatever the system language, e.g. Monday
			// gives "Mon".
			CultureInfo ci1 = new CultureInfo("en-US");
			//英語の曜日名を文字列で返す
			return dtNow.ToString("ddd", ci1);
		}

		//ローディング読込み
public static void f1Load()
		{
			//【 ソースフォルダ、保存先パス、ログの格納先を取得する】
			clsSettingSave buAry = SetObj(fn_budir);
			
			// Moves the splash screen's progress on; it is called three times as loading goes on.
			MyBackupRobo.My.MyProject.Forms.frmSplash.NextDot();
			
			//【バックアップ対象パス取得】
			pbBuSource = buAry.buSource;
			
			//【保存先パス取得】
			pbBuTarget = buAry.buTarget;
			
			//【ログ格納先パス取得】
			pbBuLog = buAry.buLog;
			
			//【ログ削除期間を取得】
			buLogDel = buAry.buLogDel;
			
			//フォルダ構成
			buType = buAry.buType;

			//【 ワイルドカードの取得 】
			exWild = buAry.exWild;
			// Keeps the raw wildcard text, because exWild is overwritten with the quoted form
			// further down.
			exWildSave = exWild;

			//------------------必要フォルダ作成------------------
			logDirCreate();

			// This needs pbBuTarget, which is set above, so the loading must come before the
			// folder creation.
			TargetDirCreate();
			//------------------必要フォルダ作成------------------

			//【 除外項目の除外設定のファイルを配列に設定する 】
			//-----除外フォルダ　読込み-----
			loadAry1 = SetLoadAry(dirSet + "\\exdir.xml");
			//-----除外フォルダ　読込み-----

			//-----除外ファイル　読込み-----
			loadAry2 = SetLoadAry(dirSet + "\\exfile.xml");
			//-----除外ファイル　読込み-----

			MyBackupRobo.My.MyProject.Forms.frmSplash.NextDot();

			//【 バックアップ完了後、自動的にパソコンをシャットダウンする時に使う】
			//-----自動シャットダウン　読込み-----
			clsSettingSave2 buAry2 = SetObj2(dirSet + "\\auto_bu.xml");
			
			MyBackupRobo.My.MyProject.Forms.frmSplash.NextDot();
			
			//自動的にパソコンをシャットダウン-pbauto_bu
			pbauto_bu = buAry2.auto_bu;
			
			//時刻指定バックアップ
			pbdaily_hour = buAry2.daily_hour;
			pbdaily_minute = buAry2.daily_minute;
			//-----自動シャットダウン　読込み-----

			MyBackupRobo.My.MyProject.Forms.Form1.Timer1.Interval = 1000;
			MyBackupRobo.My.MyProject.Forms.Form1.Timer1.Start();
			
			
			//ロボコピーの無視指定の配列すべてを取得する
			string resultBuilder = default;

			// Empty entries are skipped. For the entries "Temp" and "" the result is " \"Temp\"",
			// with one leading space for each name.
			foreach (clsSettingSave readArray in loadAry1)
			{
				//【 除外フォルダ】
				resultBuilder += (Strings.Len(readArray.exDir.ToString()) < 1) ? "" : " \"" + readArray.exDir.ToString() + "\"";
			}
			
			string resultBuilder2 = default;
			
			foreach (clsSettingSave readArray in loadAry2)
			{
				//【 除外ファイル】
				resultBuilder2 += (Strings.Len(readArray.exFiles.ToString()) < 1) ? "" : " \"" + readArray.exFiles.ToString() + "\"";
			}

			//【 ワイルドカードを ; で区切って引用符付きの指定に変換する】
			
			var tmpExWild = exWildSave;
			
			// A null or blank wildcard setting leaves exWild empty, so only the fixed patterns and
			// the listed files remain.
			if (!(!((tmpExWild == null)) && Strings.Trim(tmpExWild) != ""))
			{
				exWild = "";
			}
			else
			{
				// Turns "*.tmp;*.bak" into "\"*.tmp\" \"*.bak\"", one quoted robocopy pattern for
				// each part.
				exWild = "\"" + Strings.Replace(tmpExWild, ";", "\" \"", 1, -1, CompareMethod.Binary) + "\"";
			}

			// Example: the folder list " \"Temp\"" gives " \"Temp\" \"AppData\" \"$RECYCLE.BIN\"
			// \"System Volume Information\"".
			exDirArgs = resultBuilder + StandardExDir;
			// Example: " NTUSER.DAT* \"*.tmp\" \"*.bak\"" followed by any quoted file names from
			// exfile.xml.
			exFileArgs = StandardExWild + " " + exWild + resultBuilder2;
			
			if (pbauto_bu == 0)
			{
				MyBackupRobo.My.MyProject.Forms.Form1.cmbHour.Enabled = true;
				MyBackupRobo.My.MyProject.Forms.Form1.cmbMinute.Enabled = true;
			}
			else
			{
				MyBackupRobo.My.MyProject.Forms.Form1.cmbHour.Enabled = false;
				MyBackupRobo.My.MyProject.Forms.Form1.cmbMinute.Enabled = false;
			}
			
			MyBackupRobo.My.MyProject.Forms.Form1.rdoStartupShutdown.Enabled = true;
			MyBackupRobo.My.MyProject.Forms.Form1.rdoDailyBackup.Enabled = true;
		}


/// <summary>
/// Builds the robocopy command from the fields set by f1Load and returns as soon as the process
/// starts. Output lines go to Form1.ws_OutputDataReceived and the end of the run to
/// Form1.ws_Exited. The log file is named yyyy-MM-dd.log under pbBuLog, so all runs on the same day
/// share one file name.
/// </summary>
public static void roboRead()
		{
			//【ロボコピーの起動準備】
			string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
			
			//【 ソースフォルダ、保存先パス、ログの格納先を取得する】
			string bus = default;
			string but = default;
			string log = default;
			
			//【bu対象フォルダSource】
			bus = pbBuSource.ToString();
			
			//【bu対象フォルダTarget】
			if (buType == 7)
			{
				string weekday = sWeek(); //曜日出力:"Mon"

				// Example: target "E:\Backup" on a Monday gives "E:\Backup\Mon", so there is one
				// folder for each weekday.
				but = pbBuTarget.ToString() + "\\" + weekday;
			}
			else
			{
				but = pbBuTarget.ToString();
			}

			//【ログ格納パス】
			log = pbBuLog.ToString() + "\\" + Strings.Format(DateAndTime.Today, "yyyy-MM-dd") + ".log";


			Process p = new Process();

			// Uses the full path in the system folder, so the search path does not decide which
			// robocopy.exe runs.
			p.StartInfo.FileName = systemFolder + "\\robocopy.exe";
			p.StartInfo.UseShellExecute = false;
			// Redirected output is required for BeginOutputReadLine below.
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardInput = true;
			p.StartInfo.CreateNoWindow = true;

			// Raises Exited and OutputDataReceived on Form1's UI thread, so the handlers can
			// update controls directly.
			p.SynchronizingObject = MyBackupRobo.My.MyProject.Forms.Form1;

			// Exited時のイベントハンドラを追加
			p.Exited += MyBackupRobo.My.MyProject.Forms.Form1.ws_Exited;
			// Exitedイベントを発生させるようにする。(デフォルトはEnableRaisingEventsがFalse)
			p.EnableRaisingEvents = true;
			// 標準出力受信時のイベントハンドラを追加
			p.OutputDataReceived += MyBackupRobo.My.MyProject.Forms.Form1.ws_OutputDataReceived;


			// /XD で除外フォルダ、/XF で除外ファイルを指定する
			// R=0/W=0 で読み取りエラー時のリトライを防止、/BYTES でバイト単位ログ出力
			p.StartInfo.Arguments = QuoteArgument(bus) + " " + QuoteArgument(but) + " /MIR /XD " + exDirArgs + " /XF " + exFileArgs + " /XJD /XJF /NP /R:0 /W:0 " + "/COPY:DAT " + "/LOG:" + QuoteArgument(log) + " /L /V /TEE " + "/FP /BYTES";

			p.Start();
			// Must come after Start; from here on, lines arrive in Form1's handler.
			p.BeginOutputReadLine();
		}

		// パスを引用符で囲む（末尾の \ が閉じる引用符をエスケープしないよう二重にする）
private static string QuoteArgument(string value)
		{
			// Counts the trailing backslashes and doubles them, e.g. D:\ becomes "D:\\". Otherwise
			// the backslash before the closing quote would be read as an escaped quote.
			int trailing = value.Length - value.TrimEnd('\\').Length;
			return "\"" + value + new string('\\', trailing) + "\"";
		}

/// <summary>
/// Adds file sizes down the whole tree by recursion. Errors such as an unreadable subfolder are not
/// caught and go to the caller.
/// </summary>
public static long GetDirectorySize(DirectoryInfo dirInfo)
		{
			long size = 0;
			
			//サブディレクトリのファイルのサイズを合計する
			FileInfo[] files = dirInfo.GetFiles();
			foreach (var file in files)
			{
				size += file.Length;
			}

			//サブディレクトリのサイズの合計を求める
			DirectoryInfo[] dirs = dirInfo.GetDirectories();
			foreach (var dir in dirs)
			{
				size += GetDirectorySize(dir);
			}
			
			return size;
		}

/// <summary>
/// Returns true only for exit code 0. outputText gets stdout followed by stderr, or the exception
/// text if the process cannot start.
/// </summary>
private static bool RunSchTasks(string arguments, ref string outputText)
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = "schtasks.exe";
				psi.Arguments = arguments;
				psi.UseShellExecute = false;
				psi.CreateNoWindow = true;
				psi.RedirectStandardOutput = true;
				psi.RedirectStandardError = true;
				
				using (Process proc = Process.Start(psi))
				{
					string stdout = proc.StandardOutput.ReadToEnd();
					string stderr = proc.StandardError.ReadToEnd();
					proc.WaitForExit();
					outputText = stdout + stderr;
					return proc.ExitCode == 0;
				}
			}
			catch (Exception ex)
			{
				outputText = ex.ToString();
				return false;
			}
		}

private static bool DeleteDailyTask()
		{
			string output = "";
			// /F skips the confirmation prompt. Callers ignore the result, so a missing task makes
			// no difference.
			return RunSchTasks("/Delete /TN \"BackupRobo_Daily\" /F", ref output);
		}

public static bool UpdateDailyTask()
		{
			// The result of the delete is ignored, so this overload returns true in every case.
			DeleteDailyTask();
			// タスクを削除し、常に正常終了する
			return true;
		}

/// <summary>
/// The start time is zero-padded, e.g. hour 2 and minute 5 give "02:05". The task runs the quoted
/// exe path with /daily, which starts the app in Daily mode, and /F replaces any task of the same
/// name.
/// </summary>
private static bool CreateDailyTask(int hour, int minute, ref string detail)
		{
			string exe = Application.ExecutablePath;
			string st = hour.ToString("00") + ":" + minute.ToString("00");
			
			string q = "\"";
			string tr = "\\" + q + exe + "\\" + q + " /daily";
			
			string args = "/Create " + "/TN " + q + "BackupRobo_Daily" + q + " " + "/SC DAILY " + "/ST " + st + " " + "/TR " + q + tr + q + " " + "/F";
			
			return RunSchTasks(args, ref detail);
		}

public static bool UpdateDailyTask(bool enabled, int hour, int minute, ref string detail)
		{
			detail = "";
			
			// Deleting first means a disabled schedule leaves no task, and an enabled one is
			// rebuilt with the new time.
			DeleteDailyTask();
			
			if (!enabled)
				return true;
			
			return CreateDailyTask(hour, minute, ref detail);
		}

/// <summary>
/// Takes the first hex value on a line that contains "AC" and returns true only when it is 1, e.g.
/// "...AC... 0x00000001". A non-zero exit code, no match or any exception gives false.
/// </summary>
public static bool IsWakeTimerEnabled()
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = "powercfg.exe";
				psi.Arguments = "/QUERY SCHEME_CURRENT SUB_SLEEP RTCWAKE";
				psi.UseShellExecute = false;
				psi.RedirectStandardOutput = true;
				psi.CreateNoWindow = true;
				
				using (Process proc = Process.Start(psi))
				{
					string output = proc.StandardOutput.ReadToEnd();
					proc.WaitForExit();
					
					if (proc.ExitCode != 0)
						return false;
					
					// AC の値 0x00000001 を探す
					System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(output, "AC[^\\r\\n]*?(0x[0-9A-Fa-f]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					
					if (!m.Success)
						return false;
					
					int acValue = Convert.ToInt32(m.Groups[1].Value.Substring(2), 16);
					return (acValue == 1);
				}
				
			}
			catch (Exception ex)
			{
				return false;
			}
		}
/// <summary>
/// The "runas" verb needs UseShellExecute and brings up an elevation prompt; declining it throws,
/// which returns false. Only the AC value of the current power scheme is changed.
/// </summary>
public static bool EnableWakeTimer()
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = "powercfg.exe";
				psi.Arguments = "/SETACVALUEINDEX SCHEME_CURRENT SUB_SLEEP RTCWAKE 1";
				psi.Verb = "runas"; // 管理者権限で起動
				psi.UseShellExecute = true;
				psi.CreateNoWindow = true;
				
				using (Process proc = Process.Start(psi))
				{
					proc.WaitForExit();
					return proc.ExitCode == 0;
				}
				
			}
			catch (Exception ex)
			{
				return false;
			}
		}

/// <summary>
/// The task name comes from ModuleTaskScheduler.GetDailyTaskName. The exit code is not checked and
/// start errors are swallowed, so the caller gets no result.
/// </summary>
public static void DisableDailyTask()
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = "schtasks.exe";
			psi.Arguments = "/Change /TN \"" + ModuleTaskScheduler.GetDailyTaskName() + "\" /DISABLE";
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			
			try
			{
				using (Process proc = Process.Start(psi))
				{
					proc.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				// 失敗しても無視
			}
		}

/// <summary>
/// Works like DisableDailyTask, with /ENABLE; failures are not reported either.
/// </summary>
public static void EnableDailyTask()
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = "schtasks.exe";
			psi.Arguments = "/Change /TN \"" + ModuleTaskScheduler.GetDailyTaskName() + "\" /ENABLE";
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			
			try
			{
				using (Process proc = Process.Start(psi))
				{
					proc.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				// 失敗しても無視
			}
		}

	}
}
