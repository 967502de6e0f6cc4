using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MyBackupRobo.My;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MyBackupRobo
{
    [DesignerGenerated]
    public class Form1 : Form
    {
        [DllImport("user32.dll", EntryPoint = "ExitWindowsEx", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern bool ExitWindowsEx(ExitWindows uFlags, int dwReason);
        /// <summary>
        /// Flag values for ExitWindowsEx. They are bits, so they are combined with |.
        /// </summary>
        public enum ExitWindows
        {
            EWX_LOGOFF = 0,
            EWX_SHUTDOWN = 1,
            EWX_REBOOT = 2,
            EWX_FORCE = 4,
            EWX_POWEROFF = 8,
            EWX_FORCEIFHUNG = 16,
            EWX_RESTARTAPPS = 64
        }
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr GetCurrentProcess();
        [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hHandle);
        [DllImport("advapi32.dll", EntryPoint = "LookupPrivilegeValue", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LookupPrivilegeValue([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSystemName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName, ref long lpLuid);
        [DllImport("advapi32.dll", EntryPoint = "AdjustTokenPrivileges", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr TokenHandle, bool DisableAllPrivileges, ref TOKEN_PRIVILEGES NewState, int BufferLength, IntPtr PreviousState, IntPtr ReturnLength);
        /// <summary>
        /// Pack = 1 keeps the layout as a 4-byte count, then an 8-byte LUID, then 4-byte
        /// attributes, with no padding. This matches the single-entry TOKEN_PRIVILEGES that the
        /// native call reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TOKEN_PRIVILEGES
        {
            public int PrivilegeCount;
            public long Luid;
            public int Attributes;
        }
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, ref ulong lpFreeBytesAvailable, ref ulong lpTotalNumberOfBytes, ref ulong lpTotalNumberOfFreeBytes);
        private bool loading;
        private bool dailyBackupStarted;
        private int originalAutoBu;
        private int originalDailyHour;
        private int originalDailyMinute;
        private bool initializing;
        private bool settingChanged;

        private IContainer components;
        internal ToolStripMenuItem ファイルToolStripMenuItem;
        internal ToolStripMenuItem バックアップのみToolStripMenuItem;
        internal ToolStripMenuItem バックアップしてシャットダウンToolStripMenuItem;
        internal ToolStripMenuItem 表示ToolStripMenuItem;
        internal ToolStripMenuItem ヘルプToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator1;
        internal ToolStripMenuItem アプリケーションを終了するToolStripMenuItem;
        internal ToolStripMenuItem 設定ToolStripMenuItem;
        internal ToolStripMenuItem バックアップ設定ToolStripMenuItem;
        internal ToolStripMenuItem バックアップの履歴ToolStripMenuItem;
        internal ToolStripMenuItem バージョン情報ToolStripMenuItem;
        internal Button cmd_shuttdown;
        internal Button cmd_bu;
        internal Button Button1;
        internal Button Button3;
        internal Label Label1;
        internal Label Label3;
        internal BackgroundWorker BackgroundWorker1;
        internal BackgroundWorker BackgroundWorker2;
        internal System.Windows.Forms.Timer Timer1;
        internal System.Windows.Forms.Timer Timer2;
        internal System.Windows.Forms.Timer Timer3;
        internal MenuStrip MenuStrip1;
        internal Label lblBackupTarget;
        internal Label lblFreeSpace;
        internal Label Label2;
        internal ProgressBar ProgressBar1;
        internal Panel pnlDriveUsed;
        internal ToolTip ToolTip1;
        internal Label lblBackupSource;
        internal ToolTip ToolTip2;
        internal Label Label5;
        internal Label Label6;
        internal Label Label7;
        internal Panel pnlDriveBar;
        internal GroupBox gb1;
        internal RadioButton rdoDailyBackup;
        internal RadioButton rdoStartupShutdown;
        internal Button Button2;
        internal ComboBox cmbHour;
        internal ComboBox cmbMinute;
        internal Label Label4;
        internal Label Label8;
        internal Label lblSignoutMsg;
        internal ToolStripMenuItem BackupRoboホームページToolStripMenuItem;
        internal ToolStripMenuItem サポートページToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem1;
        internal ToolStripSeparator ToolStripMenuItem2;
        internal ToolStripSeparator ToolStripMenuItem3;
        internal ToolStripSeparator ToolStripMenuItem4;
        internal Label lblTrialRemaining;
        internal System.Windows.Forms.Timer tmr_drv;

        public Form1()
        {
            Shown += new EventHandler(Form1_Shown);
            Load += new EventHandler(Form1_Load);
            FormClosing += new FormClosingEventHandler(Form1_FormClosing);
            FormClosed += new FormClosedEventHandler(Form1_FormClosed);
            this.KeyDown += new KeyEventHandler(Form1_KeyDown);
            // loading and initializing stay true until the end of Form1_Load. While they are true,
            // filling the controls does not count as a user change and does not open the hour
            // dropdown.
            loading = true;
            dailyBackupStarted = false;
            initializing = true;
            settingChanged = false;
            InitializeComponent();
        }
        /// <summary>
        /// Backup-only mode: the stop button is enabled and the shutdown-cancel button is disabled
        /// before the run starts.
        /// </summary>
        private void StartBackupOnly()
        {
            Module1.buOnly = 1;
            Button1.Enabled = true;
            Button3.Enabled = false;
            StartBackup();
        }
        private void StartBackup()
        {
            Module1.HideOpenLogButton = false;

            string sBuTarget = Module1.pbBuTarget;
            // This checks the raw command line. CurrentRunMode is set from the same "/daily"
            // argument in Form1_Load.
            bool isDaily = Environment.GetCommandLineArgs().Any(arg => arg.Equals("/daily", StringComparison.OrdinalIgnoreCase));

            // バックアップ先が未設定の場合
            if (sBuTarget == null || sBuTarget.Trim() == "")
            {
                // A "/daily" run has no user watching, so instead of a message box it records a
                // failure, shows the result form and closes the app.
                if (isDaily)
                {
                    // 失敗として終了
                    Module1.BackupResult = Module1.BackupResultType.Failed;

                    // エラー表示では、ログ確認不要
                    Module1.HideOpenLogButton = true;

                    // 経過時間計算用
                    Module1.BackupStartTime = DateTime.Now;
                    Module1.BackupEndTime = DateTime.Now;
                    Module1.BackupElapsedTime = TimeSpan.Zero;

                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }

                MessageBox.Show(
                    "バックアップ先が設定されていません。",
                    "バックアップできません",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }
            
            // バックアップ先

           string sBuTargetRoot = System.IO.Path.GetPathRoot(sBuTarget);

            // バックアップ先のドライブが見つからない場合
            if (sBuTargetRoot == null ||sBuTargetRoot.Trim() == "" || !System.IO.Directory.Exists(sBuTargetRoot))
            {
                Module1.BackupResult = Module1.BackupResultType.Failed;

                // エラー表示では、ログ確認不要
                Module1.HideOpenLogButton = true;

                // 経過時間計算用
                Module1.BackupStartTime = DateTime.Now;
                Module1.BackupEndTime = DateTime.Now;
                Module1.BackupElapsedTime = TimeSpan.Zero;

                if (isDaily)
                {
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }
                MessageBox.Show(
                    "設定されているバックアップ先が見つかりません。" + Environment.NewLine + Environment.NewLine +
                    "外付けSSD／HDDなどを接続してから、" + Environment.NewLine +
                    "もう一度バックアップを実行してください。" + Environment.NewLine + Environment.NewLine +
                    "バックアップ先：" + sBuTarget,
                    "バックアップ先を確認してください",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // tmr_drv checks every 2 seconds until the target drive appears, then refreshes
                // the display and tells the user.
                tmr_drv.Start();

                return;
            }


            // *****************************
            // バックアップ元を確認
            // *****************************

            string sBuFromPath = Module1.pbBuSource;

            if (string.IsNullOrWhiteSpace(sBuFromPath))
            {
                Module1.BackupResult = Module1.BackupResultType.Failed;
                if (isDaily)
                {
                    // エラー表示では、ログ確認不要
                    Module1.HideOpenLogButton = true;

                    // 経過時間計算用
                    Module1.BackupStartTime = DateTime.Now;
                    Module1.BackupEndTime = DateTime.Now;
                    Module1.BackupElapsedTime = TimeSpan.Zero;
                        
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }                
                MessageBox.Show(
                    "バックアップ元が設定されていません。",
                    "バックアップできません",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            if (!System.IO.Directory.Exists(sBuFromPath))
            {
                Module1.BackupResult = Module1.BackupResultType.Failed;
                if (isDaily)
                {
                    // エラー表示では、ログ確認不要
                    Module1.HideOpenLogButton = true;

                    // 経過時間計算用
                    Module1.BackupStartTime = DateTime.Now;
                    Module1.BackupEndTime = DateTime.Now;
                    Module1.BackupElapsedTime = TimeSpan.Zero;
                        
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }                
                MessageBox.Show(
                    "設定されているバックアップ元が見つかりません。" + Environment.NewLine + Environment.NewLine +
                    "バックアップ元：" + sBuFromPath,
                    "バックアップ元を確認してください",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            try
            {
                // The listing is only a probe. It makes missing read permission fail here, with a
                // clear message, instead of inside robocopy.
                System.IO.Directory.GetFileSystemEntries(sBuFromPath);
            }
            catch (UnauthorizedAccessException)
            {
                Module1.BackupResult = Module1.BackupResultType.Failed;
                if (isDaily)
                {
                    // エラー表示では、ログ確認不要
                    Module1.HideOpenLogButton = true;

                    // 経過時間計算用
                    Module1.BackupStartTime = DateTime.Now;
                    Module1.BackupEndTime = DateTime.Now;
                    Module1.BackupElapsedTime = TimeSpan.Zero;
                        
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }                
                MessageBox.Show(
                    "バックアップ元へアクセスできません。" + Environment.NewLine + Environment.NewLine +
                    "このフォルダーはWindowsのアクセス権により" + Environment.NewLine +
                    "読み取ることができません。" + Environment.NewLine + Environment.NewLine +
                    "別のフォルダーを指定してください。" + Environment.NewLine + Environment.NewLine +
                    "バックアップ元：" + sBuFromPath,
                    "バックアップ元を確認してください",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            catch (IOException)
            {
                Module1.BackupResult = Module1.BackupResultType.Failed;
                if (isDaily)
                {
                    // エラー表示では、ログ確認不要
                    Module1.HideOpenLogButton = true;

                    // 経過時間計算用
                    Module1.BackupStartTime = DateTime.Now;
                    Module1.BackupEndTime = DateTime.Now;
                    Module1.BackupElapsedTime = TimeSpan.Zero;
                        
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }
                    this.Close();
                    return;
                }  
                MessageBox.Show(
                    "バックアップ元を確認できませんでした。" + Environment.NewLine + Environment.NewLine +
                    "バックアップ元：" + sBuFromPath,
                    "バックアップ元を確認してください",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }


            // 最大行数
            Module1.maxLine = 0;
            Module1.maxLine2 = 0;
            Module1.maxLine3 = 0;
            Module1.buStop = 0;

            Module1.BackupResult = Module1.BackupResultType.Success;
            Module1.BackupStartTime = DateTime.Now;
            // MinValue marks the end time as not yet known until DoWork finishes.
            Module1.BackupEndTime = DateTime.MinValue;
            Module1.BackupElapsedTime = TimeSpan.Zero;

            // *****************************
            // 設定確認
            // *****************************

            // バックアップ元・先・ログが未設定の場合
            if (Module1.pbBuSource == null || Module1.pbBuTarget == null || Module1.pbBuLog == null)
            {
                // In daily mode no settings dialog can be answered, so only a message is shown and
                // the run is skipped.
                if (Module1.CurrentRunMode != Module1.BackupRunMode.Daily)
                {
                    // バックアップ設定を開く

                    Form3 fb3 = new Form3();

                    fb3.Location = this.Location;

                    fb3.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show("バックアップ設定が完了していません。");
                }

                return;
            }

            // フォルダ一覧更新
            Form9 fr2 = new Form9();

            // A return of 0 means the folder list did not change, so the backup starts without
            // asking for confirmation.
            if (fr2.RefreshApplicationList() == 0) // 更新なし
            {
                // 除外フォルダ、除外ファイルなど更新なしでも直接開始
                Module2.buStart();
            }
            else
            {
                // In daily mode a changed folder list is accepted without confirmation, because no
                // one is present to answer.
                if (Module1.CurrentRunMode == Module1.BackupRunMode.Daily)
                {
                    Module2.buStart();
                    return;
                }

                var sp = Application.OpenForms["frmSplash"];

                // The splash is closed first so that it cannot cover the confirmation dialog.
                // DoEvents lets it disappear before the modal dialog opens.
                if (sp != null)
                {
                    sp.Close();
                    Application.DoEvents();
                }
                fr2.StartPosition = FormStartPosition.CenterScreen;

                // 更新あり
                DialogResult confirmResult = fr2.ShowDialog(this);

                // Focus comes back to the main window after the modal dialog closes.
                Activate();

                if (confirmResult == DialogResult.OK)
                {
                    Module2.buStart();
                }
            }


        }

        /// <summary>
        /// A daily run works hidden and never shuts the PC down.
        /// </summary>
        private void StartDailyBackup()
        {
            Hide();

            StartBackupOnly();
        }

        private async void Form1_Shown(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();

            // A "/result" launch only shows the saved result of a daily run. It then deletes the
            // result, offers an update and exits without showing the main window.
            if (args.Any(arg =>
                arg.ToLowerInvariant() == "/result"))
            {
                if (ModuleDailyResult.LoadResult())
                {
                    using (frmBackupResult fr = new frmBackupResult())
                    {
                        fr.ShowDialog();
                    }

                    // The saved result is deleted after it has been shown, so the same result is
                    // not shown on the next "/result" launch.
                    ModuleDailyResult.DeleteResult();
                    // 起動時の更新確認は動作を待たせないようバックグラウンドで実行する
                    bool resultUpdateAvailable = await ModuleUpdate.CheckUpdateAsync();

                    // The form may have been closed while the update check was awaited, so it is
                    // checked again before a dialog is opened on it.
                    if (!IsDisposed && !Disposing
                        && resultUpdateAvailable)
                    {
                        using (frmUpdate fu = new frmUpdate())
                        {
                            fu.ShowDialog();

                            if (fu.UpdateReady &&
                                ModuleUpdate.StartInstaller(fu.InstallerPath))
                            {
                                Module1.IsUpdating = true;
                                Close();
                                return;
                            }
                        }
                    }

                    Close();
                    return;
                }

                Close();
                return;
            }

            if (Module1.CurrentRunMode == Module1.BackupRunMode.Daily)
            {
                // Shown can fire again if the window is hidden and shown again. The flag keeps a
                // daily run from starting twice.
                if (dailyBackupStarted)
                {
                    return;
                }

                dailyBackupStarted = true;

                // The backup is queued rather than called directly, so Shown finishes first and
                // the backup starts from a fully displayed form.
                BeginInvoke(new MethodInvoker(StartDailyBackup));
                return;
            }

            // 起動時の更新確認はバックグラウンドで実行し、起動動作を待たせない
            bool updateAvailable = await ModuleUpdate.CheckUpdateAsync();

            if (!IsDisposed && !Disposing
                && updateAvailable)
            {
                using (frmUpdate fu = new frmUpdate())
                {
                    fu.ShowDialog(this);

                    if (fu.UpdateReady &&
                        ModuleUpdate.StartInstaller(fu.InstallerPath))
                    {
                        Module1.IsUpdating = true;
                        Close();
                        return;
                    }
                }
            }

            if (!IsDisposed && !Disposing
                && Module1.pbauto_bu != 0)
            {
                // SkipAutoBackupOnce suppresses a single automatic run and is then cleared, so the
                // following launch runs normally.
                if (Module1.SkipAutoBackupOnce)
                {
                    Module1.SkipAutoBackupOnce = false;
                }
                else
                {
                    // The automatic backup is queued after the update check, so an update that
                    // closes the app never starts a backup first.
                    BeginInvoke(new MethodInvoker(StartBackup));
                }
            }
        }

        public static void AdjustToken()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                IntPtr CurrentProcess = GetCurrentProcess();
                IntPtr TokenHandle = IntPtr.Zero;
                // 40 is TOKEN_ADJUST_PRIVILEGES (0x20) plus TOKEN_QUERY (0x08). That is the access
                // needed to enable a privilege on our own token.
                OpenProcessToken(CurrentProcess, 40, ref TokenHandle);
                // Attributes 2 is SE_PRIVILEGE_ENABLED. With PrivilegeCount 1 the struct describes
                // exactly one LUID and attribute pair.
                TOKEN_PRIVILEGES NewState = new TOKEN_PRIVILEGES
                {
                    Attributes = 2,
                    PrivilegeCount = 1
                };
                string systemName = null;
                string privilegeName = "SeShutdownPrivilege";
                LookupPrivilegeValue(ref systemName, ref privilegeName, ref NewState.Luid);
                // ExitWindowsEx refuses a power-off unless SeShutdownPrivilege is enabled in the
                // calling process's token, so this must run before the ExitWindowsEx call.
                AdjustTokenPrivileges(TokenHandle, DisableAllPrivileges: false, ref NewState, 0, IntPtr.Zero, IntPtr.Zero);
                CloseHandle(TokenHandle);
            }
        }
        /// <summary>
        /// Shows the free space on the target drive in binary gigabytes, or a status text when the
        /// target is unset, the drive is not ready or the query fails.
        /// </summary>
        private void UpdateBackupFreeSpace()
        {
            try
            {
                if (Module1.pbBuTarget == null || Module1.pbBuTarget.Trim() == "")
                {
                    lblFreeSpace.Text = "未設定";
                    return;
                }

                string root = System.IO.Path.GetPathRoot(Module1.pbBuTarget);

                if (root == null || root.Trim() == "")
                {
                    lblFreeSpace.Text = "取得できません";
                    return;
                }

                System.IO.DriveInfo drive = new System.IO.DriveInfo(root);

                if (!drive.IsReady)
                {
                    lblFreeSpace.Text = "ドライブ未接続";
                    return;
                }

                // AvailableFreeSpace is the space available to the current user, converted to
                // binary gigabytes.
                double freeGB = drive.AvailableFreeSpace / 1024.0 / 1024.0 / 1024.0;

                lblFreeSpace.Text = freeGB.ToString("N1") + " GB";
            }
            catch
            {
                lblFreeSpace.Text = "取得できません";
            }
        }
        /// <summary>
        /// Fills the source and target labels and the drive-usage bar. Each missing piece falls
        /// back to a status text instead of throwing.
        /// </summary>
        public void UpdateBackupInfo()
        {
            string sourcePath = Module1.pbBuSource;
            string targetPath = Module1.pbBuTarget;

            if (sourcePath == null || sourcePath.Trim() == "")
            {
                lblBackupSource.Text = "未設定";
                ToolTip2.SetToolTip(lblBackupSource, "");
            }
            else
            {
                lblBackupSource.Text = sourcePath;
                ToolTip2.SetToolTip(lblBackupSource, sourcePath);
            }

            if (targetPath == null || targetPath.Trim() == "")
            {
                lblBackupTarget.Text = "未設定";
                lblFreeSpace.Text = "取得できません";
                pnlDriveUsed.Width = 0;
                pnlDriveUsed.BackColor = System.Drawing.Color.SteelBlue;
                ToolTip1.SetToolTip(lblBackupTarget, "");
                return;
            }

            lblBackupTarget.Text = targetPath;
            ToolTip1.SetToolTip(lblBackupTarget, targetPath);

            string root = System.IO.Path.GetPathRoot(targetPath);

            // A target whose drive root does not exist, such as an unplugged external disk, is
            // shown in red with an empty bar.
            if (root == null || root.Trim() == "" || !System.IO.Directory.Exists(root))
            {
                lblFreeSpace.Text = "ドライブ未接続";
                pnlDriveUsed.Width = 0;
                pnlDriveUsed.BackColor = System.Drawing.Color.Red;
                return;
            }

            try
            {
                ulong freeBytesAvailable = 0;
                ulong totalNumberOfBytes = 0;
                ulong totalNumberOfFreeBytes = 0;

                bool ok = GetDiskFreeSpaceEx(
                    targetPath,
                    ref freeBytesAvailable,
                    ref totalNumberOfBytes,
                    ref totalNumberOfFreeBytes);

                // A total of zero would cause a division by zero in the percentages below, so it
                // is reported as unavailable.
                if (!ok || totalNumberOfBytes == 0)
                {
                    lblFreeSpace.Text = "取得できません";
                    pnlDriveUsed.Width = 0;
                    pnlDriveUsed.BackColor = System.Drawing.Color.SteelBlue;
                    return;
                }

                // Used space is total minus total free, as a rounded percentage clamped to 0 to
                // 100. Example: 1000 GB total with 150 GB free gives 85.
                int usedPercent = (int)Math.Round(((double)(totalNumberOfBytes - totalNumberOfFreeBytes) / (double)totalNumberOfBytes) * 100.0);
                if (usedPercent < 0)
                {
                    usedPercent = 0;
                }
                if (usedPercent > 100)
                {
                    usedPercent = 100;
                }

                // The free percentage uses the volume's total free bytes. The capacity text uses
                // the bytes available to this user, which can be smaller under disk quotas.
                int freePercent = (int)Math.Round(((double)totalNumberOfFreeBytes / (double)totalNumberOfBytes) * 100.0);
                lblFreeSpace.Text = "空き容量　：" + FormatCapacity(freeBytesAvailable)
                    + " / " + FormatCapacity(totalNumberOfBytes)
                    + "　[ " + freePercent.ToString() + "% 空き ]";
                UpdateDriveUsageBar(usedPercent);
            }
            catch
            {
                lblFreeSpace.Text = "取得できません";
                pnlDriveUsed.Width = 0;
                pnlDriveUsed.BackColor = System.Drawing.Color.SteelBlue;
            }
        }

        private string FormatCapacity(ulong bytes)
        {
            // The thresholds are binary units: 2^40, 2^30 and 2^20 bytes. Example: 1,610,612,736
            // bytes gives "1.5 GB". Anything below 1 MB is shown in KB.
            if (bytes >= 1099511627776UL)
            {
                return (bytes / 1099511627776.0).ToString("N1") + " TB";
            }
            else if (bytes >= 1073741824UL)
            {
                return (bytes / 1073741824.0).ToString("N1") + " GB";
            }
            else if (bytes >= 1048576UL)
            {
                return (bytes / 1048576.0).ToString("N1") + " MB";
            }
            else
            {
                return (bytes / 1024.0).ToString("N1") + " KB";
            }
        }

        private void UpdateDriveUsageBar(int usedPercent)
        {
            if (usedPercent < 0)
            {
                usedPercent = 0;
            }

            if (usedPercent > 100)
            {
                usedPercent = 100;
            }

            pnlDriveUsed.Left = 0;
            pnlDriveUsed.Top = 0;
            pnlDriveUsed.Height = pnlDriveBar.ClientSize.Height;
            // The bar width follows the container's client width. Example: a width of 352 at 85%
            // gives round(299.2) = 299.
            pnlDriveUsed.Width = (int)Math.Round((pnlDriveBar.ClientSize.Width * usedPercent) / 100.0);

            // 90% or more is red and 85% or more is orange. The free-space label takes the same
            // colour as the bar.
            if (usedPercent >= 90)
            {
                pnlDriveUsed.BackColor = Color.Red;
                lblFreeSpace.ForeColor = Color.Red;
            }
            else if (usedPercent >= 85)
            {
                pnlDriveUsed.BackColor = Color.DarkOrange;
                lblFreeSpace.ForeColor = Color.DarkOrange;
            }
            else
            {
                pnlDriveUsed.BackColor = Color.DodgerBlue;
                lblFreeSpace.ForeColor = SystemColors.ControlText;
            }
        }
        /// <summary>
        /// Shuts the PC down with forced power-off, after enabling the shutdown privilege.
        /// </summary>
        private void ShutdownComputer()
        {
            Application.Exit();
            AdjustToken();
            // FORCE | POWEROFF (4 | 8 = 12) powers the machine off without waiting for other
            // applications to agree to close.
            ExitWindowsEx(ExitWindows.EWX_FORCE | ExitWindows.EWX_POWEROFF, 0);
        }
        private void cmd_bu_Click(object sender, EventArgs e)
        {
            StartBackup();
        }
        public void ws_Exited(object sender, EventArgs e)
        {
            // The copy worker starts only if the user has not asked to stop, through Button1,
            // while the earlier step was running.
            if (Module1.buStop == 0)
            {
                BackgroundWorker1.WorkerSupportsCancellation = true;
                BackgroundWorker1.WorkerReportsProgress = true;
                BackgroundWorker1.RunWorkerAsync(100);
            }
        }

        /// <summary>
        /// A path ending in a backslash, such as D:\, would otherwise turn the closing quote into
        /// an escaped quote when the command line is parsed. Doubling the backslash prevents that.
        /// Example: D:\ becomes "D:\\" and D:\Data becomes "D:\Data".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value.EndsWith("\\"))
            {
                value = value + "\\";
            }

            return "\"" + value + "\"";
        }

        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Process process = new Process();

            // 前回バックアップの Robocopy が残っていれば終了
            if (File.Exists(Module1.roboPidFile))
            {
                int oldRoboPid =
                    int.Parse(
                        File.ReadAllText(Module1.roboPidFile));

                try
                {
                    Process old =
                        Process.GetProcessById(
                            oldRoboPid);

                    if (string.Compare(
                        old.ProcessName,
                        "robocopy",
                        StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        old.Kill();
                        old.WaitForExit();
                    }
                }
                catch
                {
                }
            }

            try
            {
                string systemFolder =
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.System);

                string src =
                    Module1.pbBuSource.ToString();

                string des;

                //------------------------------
                // ログファイル名
                //------------------------------

                string logFile =
                    Module1.pbBuLog.ToString() +
                    "\\" +
                    Strings.Format(
                        DateAndTime.Today,
                        "yyyy-MM-dd") +
                    ".log";

                // バックアップ先を作成
                if (!Directory.Exists(
                    Module1.pbBuTarget.ToString()))
                {

                    Directory.CreateDirectory(
                        Module1.pbBuTarget.ToString());
                }

                //------------------------------
                // バックアップ総件数
                //------------------------------

                int totalLines = Module1.maxLine;

                process.StartInfo.FileName =
                    systemFolder + "\\robocopy.exe";

                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.CreateNoWindow = true;
                BackgroundWorker bw = (BackgroundWorker)sender;

                // With buType 7 the mirror goes into a subfolder named by Module1.sWeek(), so each
                // such folder keeps its own copy instead of a single mirror being overwritten.
                if (Module1.buType == 7)
                {
                    string weekFolder = Module1.sWeek();
                    des = Module1.pbBuTarget.ToString() + "\\" + weekFolder;
                }
                else
                {
                    des = Module1.pbBuTarget.ToString();
                }

                // Robocopy arguments. /MIR makes the destination an exact mirror, so files missing
                // from the source are deleted at the destination. /XD and /XF take the excluded
                // folder and file lists from Module1.exDirArgs and exFileArgs. /XJD and /XJF skip
                // junction points. /R:60 /W:10 retries a locked file 60 times, 10 seconds apart, so
                // one file can hold the copy for up to 10 minutes. /TEE writes to the console as well
                // as the log, which is what lets the loop below read standard output. /NP keeps
                // per-file percentages out of that output.
                process.StartInfo.Arguments =
                    QuoteArgument(src) + " " + QuoteArgument(des) +
                    " /MIR" +
                    " /XD " + Module1.exDirArgs +
                    " /XF " + Module1.exFileArgs +
                    " /XJD /XJF" +
                    " /NP /R:60 /W:10" +
                    " /COPY:DAT" +
                    " /LOG:" + QuoteArgument(logFile) +
                    " /V /TEE /FP /BYTES";

                process.Start();

                // 今回動作中の Robocopy PID を保存
                File.WriteAllText(
                    Module1.roboPidFile,
                    process.Id.ToString());

                // Progress is driven by counting output lines against Module1.maxLine, the line
                // total collected earlier. Example: totalLines = 400 and i = 100 gives 100 / 4.0 =
                // 25%. When totalLines is 0 the loop is skipped and the bar never moves before
                // WaitForExit.
                for (int i = 1; i <= totalLines; i++)
                {
                    if (BackgroundWorker1.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    process.StandardOutput.ReadLine();

                    // Progress 描画
                    bw.ReportProgress(
                        (int)Math.Round(
                            (double)i / (totalLines / 100.0)));

                }

                // Lines beyond the counted total, such as retry messages, are read here so that a
                // full pipe cannot stall robocopy before it exits.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                Module1.BackupEndTime = DateTime.Now;

                Module1.BackupElapsedTime =
                    Module1.BackupEndTime -
                    Module1.BackupStartTime;

                //------------------------------------------------------------
                // バックアップ結果判定用
                //------------------------------------------------------------

                int exitCode =
                    process.ExitCode;

                // These bands follow robocopy's exit-code meaning. 8 or higher means at least one
                // copy failed. 4 to 7 means mismatches or extra items were reported. 0 to 3 counts
                // as success. Changing the bands changes which runs open the result screen and
                // which start the shutdown countdown.
                if (exitCode >= 8)
                {
                    Module1.BackupResult =
                        Module1.BackupResultType.Failed;
                }
                else if (exitCode >= 4)
                {
                    Module1.BackupResult =
                        Module1.BackupResultType.PartialSuccess;
                }
                else
                {
                    Module1.BackupResult =
                        Module1.BackupResultType.Success;
                }

                if (File.Exists(Module1.roboPidFile))
                {
                    File.Delete(Module1.roboPidFile);
                }
            }
            finally
            {
                if (process != null)
                {
                    process.Close();
                    process.Dispose();
                    if (Timer3.Enabled)
                    {
                        Timer3.Stop();
                    }
                }
            }
        }

        private void BackgroundWorker1_ProgressChanged(
            object sender,
            ProgressChangedEventArgs e)
        {
            ProgressBar1.Value =
                e.ProgressPercentage;

            Label1.Text =
                "バックアップしています　・・・　" +
                e.ProgressPercentage.ToString() +
                " %";
        }
        private void BackgroundWorker1_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            // A cancelled run returns here, so it skips log cleanup and the result screen, and
            // BackupResult is left as it was.
            if (e.Cancelled)
            {
                MenuStrip1.Enabled = true;

                rdoStartupShutdown.Enabled = true;
                rdoDailyBackup.Enabled = true;

                cmbHour.Enabled = rdoDailyBackup.Checked;
                cmbMinute.Enabled = rdoDailyBackup.Checked;

                Button2.Enabled = true;

                cmd_shuttdown.Enabled = true;
                cmd_bu.Enabled = true;

                Button1.Enabled = false;

                ProgressBar1.Value = 0;

                Label1.Text = "中止しました！";

                Module1.noClose = 0;
                Label3.Visible = false;
                if (Timer3.Enabled)
                {
                    Timer3.Stop();
                }
                return;
            }
            else if (e.Error != null)
            {
                MenuStrip1.Enabled = true;
                rdoStartupShutdown.Enabled = true;
                rdoDailyBackup.Enabled = true;
                cmbHour.Enabled = rdoDailyBackup.Checked;
                cmbMinute.Enabled = rdoDailyBackup.Checked;
                Button2.Enabled = true;
                cmd_shuttdown.Enabled = true;
                cmd_bu.Enabled = true;
                Button1.Enabled = false;
                ProgressBar1.Value = 0;
                Label1.Text = "エラー:" + e.Error.Message;
                Module1.noClose = 0;
                Label3.Visible = false;
                if (Timer3.Enabled)
                {
                    Timer3.Stop();
                }
            }
            else
            {
                //********************************************
                // 正常完了時だけ完了表示
                //********************************************

                // Progress表示だけ終了。
                // BackupResult は変更しない。
                Label1.Text =
                    Strings.Replace(
                        Label1.Text,
                        "バックアップしています　・・・　",
                        "完了しました！　　　　　　　　　",
                        1,
                        -1,
                        CompareMethod.Binary);

                Button1.Enabled = false;

                UpdateBackupInfo();
            }

            //********************************************
            // 以下は正常完了・Exception共通で実行
            //********************************************

            {
                // ログ古いファイル削除
                string buLog = Module1.pbBuLog;
                // Only the date part is kept, so DateDiff counts calendar days and ignores the
                // time. Example: a log written yesterday at 23:59 counts as 1 day old at 00:01
                // today.
                DateTime sDate = Conversions.ToDate(Strings.Split(Conversions.ToString(DateAndTime.Now), " ")[0]);
                string[] files = System.IO.Directory.GetFiles(buLog, "*", SearchOption.TopDirectoryOnly);
                // j is the last index. With no files it is -1, so the loop ends immediately.
                int j = files.Length - 1;
                int k = 0;
                while (true)
                {
                    if (k > j)
                    {
                        break;
                    }
                    DateTime fileLastUpDate = Conversions.ToDate(Strings.Split(Conversions.ToString(System.IO.File.GetLastWriteTime(files[k])), " ")[0]);
                    // A log is deleted only when it is strictly more than Module1.buLogDel days
                    // old. With buLogDel = 30, a file 30 days old is kept and one 31 days old is
                    // removed.
                    if (Conversions.ToInteger(DateAndTime.DateDiff("d", fileLastUpDate, sDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1)) > Module1.buLogDel)
                    {
                        System.IO.File.Delete(files[k]);
                    }

                    k = checked(k + 1);
                }
            }

            Button1.Enabled = false;

            // Exception 発生時も失敗結果を維持
            if (e.Error != null)
            {
                Module1.BackupResult =
                    Module1.BackupResultType.Failed;
            }

            // バックアップ結果確認画面へ進む状態か判定
            bool resultScreenMode =
                (Module1.BackupResult ==
                    Module1.BackupResultType.PartialSuccess) ||
                (Module1.BackupResult ==
                    Module1.BackupResultType.Failed);

            // バックアップのみか判定
            if (Module1.buOnly == 0) // 通常バックアップ（バックアップ後にシャットダウン）
            {
                // Partial success and failure never start the shutdown countdown. The controls are
                // handed back so the user can look at the result.
                if (resultScreenMode)
                {
                    TopMost = false;

                    if (Module1.CurrentRunMode != Module1.BackupRunMode.Daily)
                    {
                        // 状態表示ウィンドウを閉じる
                        MyProject.Forms.Form5.Close();
                        MyProject.Forms.Form5.Dispose();
                    }

                    MenuStrip1.Enabled = true;

                    rdoStartupShutdown.Enabled = true;
                    rdoDailyBackup.Enabled = true;

                    cmbHour.Enabled = rdoDailyBackup.Checked;
                    cmbMinute.Enabled = rdoDailyBackup.Checked;

                    Button2.Enabled = true;
                    cmd_bu.Enabled = true;
                    cmd_shuttdown.Enabled = true;

                    Module1.noClose = 0;
                    Label3.Visible = false;
                }
                else
                {
                    // Success はシャットダウンまでのカウントダウンを開始する
                    if (!Module1.fStart)
                    {
                        Button2.Enabled = true;
                        cmd_shuttdown.Enabled = true;

                        Timer2.Interval = 1000;
                        Timer2.Start();

                        Module1.fStart = true;
                        Button3.Enabled = true;
                    }

                }
            }
            else // シャットダウン実行なし
            {
                TopMost = false;

                if (Module1.CurrentRunMode != Module1.BackupRunMode.Daily)
                {
                    // 状態表示ウィンドウを閉じる
                    MyProject.Forms.Form5.Close();
                    MyProject.Forms.Form5.Dispose();
                }

                MenuStrip1.Enabled = true;

                rdoStartupShutdown.Enabled = true;
                rdoDailyBackup.Enabled = true;

                cmbHour.Enabled = rdoDailyBackup.Checked;
                cmbMinute.Enabled = rdoDailyBackup.Checked;

                Button2.Enabled = false;
                cmd_bu.Enabled = true;
                cmd_shuttdown.Enabled = true;

                // buOnly is set back to 0 so the next run defaults to backup-then-shutdown unless
                // backup-only is chosen again.
                Module1.buOnly = 0;
                Module1.noClose = 0;
                Label3.Visible = false;
            }

            // デイリー
            if (Module1.CurrentRunMode == Module1.BackupRunMode.Daily)
            {
                ModuleDailyResult.SaveResult();

                string msg = "";
                ModuleTaskScheduler.RunResultTask(
                    ref msg);

                // noClose is cleared first, otherwise Form1_FormClosing would cancel this Close.
                Module1.noClose = 0;
                Close();
                return;
            }

            //********************************************
            // 部分成功・失敗時は結果画面を開く
            //********************************************

            if (resultScreenMode)
            {
                using (frmBackupResult frResult =
                    new frmBackupResult())
                {
                    frResult.ShowDialog(this);
                }
            }
        }
        public void ws_OutputDataReceived(
            object sender,
            DataReceivedEventArgs e)
        {
            Console.WriteLine(e.Data);

            // Each output line increases maxLine. That count becomes the denominator for progress
            // in BackgroundWorker1_DoWork.
            Module1.maxLine =
                checked(Module1.maxLine + 1);
        }

        public void frmLoad_PreLoad()
        {

            // 初期化
            Module1.f1Load();

            // 1 means back up and shut down at startup, and 0 means daily. Any other value leaves
            // both radio buttons unchecked.
            rdoStartupShutdown.Checked = Module1.pbauto_bu == 1;
            rdoDailyBackup.Checked = Module1.pbauto_bu == 0;

            cmbHour.SelectedItem = Module1.pbdaily_hour.ToString("00");
            cmbMinute.SelectedItem = Module1.pbdaily_minute.ToString("00");

            cmbHour.Enabled = rdoDailyBackup.Checked;
            cmbMinute.Enabled = rdoDailyBackup.Checked;

            // These loaded values are the baseline that Form1_FormClosing compares against to
            // decide whether the daily task has to be registered again.
            originalAutoBu = Module1.pbauto_bu;
            originalDailyHour = Module1.pbdaily_hour;
            originalDailyMinute = Module1.pbdaily_minute;

            UpdateBackupInfo();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            //***************************
            // 多重起動防止
            //***************************

            bool createdNew = false;

            // Mono raises Load again when it re-creates the window handle (Opacity and
            // ShowInTaskbar below); the instance that already holds the mutex is this one.
            if (Module1.appMutex != null)
            {
                return;
            }

            try
            {
                // The Global\ prefix makes the mutex one instance across all sessions, not just
                // the current sign-in. Passing true asks for ownership if this call creates it.
                Module1.appMutex =
                    new System.Threading.Mutex(
                        true,
                        @"Global\FENVANOR_BackupRobo_2",
                        out createdNew);
            }
            catch (UnauthorizedAccessException)
            {
                // 異なる SID / ユーザー で既に起動中の BackupRobo が存在する

                MessageBox.Show(
                    "BackupRoboは既に起動しています。",
                    "BackupRobo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                Module1.IsDuplicate = true;

                Close();
                return;
            }

            // The mutex already existed, so this process does not own it. It is only disposed, not
            // released.
            if (!createdNew)
            {
                Module1.appMutex.Dispose();
                Module1.appMutex = null;

                MessageBox.Show(
                    "BackupRoboは既に起動しています。",
                    "BackupRobo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                Module1.IsDuplicate = true;

                Close();
                return;
            }

            // 以降は通常処理


            bool isDaily =
                Environment.GetCommandLineArgs().Any(arg =>
                    arg.Equals("/daily", StringComparison.OrdinalIgnoreCase));

            string[] args = Environment.GetCommandLineArgs();

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("/daily", StringComparison.OrdinalIgnoreCase))
                {
                    Module1.CurrentRunMode = Module1.BackupRunMode.Daily;
                    break;
                }
            }

            cmbHour.Items.Clear();
            cmbMinute.Items.Clear();

            // The items are zero-padded strings ("00" to "23", and "00" to "55" in steps of 5).
            // Saved values are selected by ToString("00"), so a stored minute that is not a
            // multiple of 5 leaves no selection.
            for (int h = 0; h <= 23; h++)
            {
                cmbHour.Items.Add(h.ToString("00"));
            }

            for (int m = 0; m <= 55; m += 5)
            {
                cmbMinute.Items.Add(m.ToString("00"));
            }

            cmbHour.Enabled = false;
            cmbMinute.Enabled = false;

            // タイトルバー
            Text = "BackupRobo Ver. " + Module_Version.APP_VERSION;

            //ディレクトリ作成
            Module1.DirCreate();

            if (Environment.GetCommandLineArgs().Any(arg =>
                arg.Equals("/result", StringComparison.OrdinalIgnoreCase)))
            {
                // A "/result" launch keeps the main window invisible and out of the taskbar. It
                // also skips the license checks, because Form1_Shown handles this mode on its own.
                Opacity = 0;
                ShowInTaskbar = false;
                return;
            }

            //***************************
            // ライセンス / 試用 / 未登録
            //***************************

            bool licenseExists = BRLicense.Exists();
            bool isActivated = BRLicense.IsActivated();

            // A license file that no longer activates makes the user activate again. If that is
            // declined or still fails, the app closes instead of falling back to trial mode.
            if (!isActivated && licenseExists)
            {
                MessageBox.Show(
                    "ライセンス認証情報を確認できませんでした。" + Environment.NewLine + Environment.NewLine +
                    "パソコンの構成が変更された可能性があります。" + Environment.NewLine + Environment.NewLine +
                    "ライセンス認証をやり直します。",
                    "ライセンス認証",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                using (frmLicense fl = new frmLicense())
                {
                    fl.Location = this.Location;

                    if (fl.ShowDialog(this) != DialogResult.OK)
                    {
                        Close();
                        return;
                    }
                }

                isActivated = BRLicense.IsActivated();

                if (!isActivated)
                {
                    Close();
                    return;
                }
            }

            if (!isActivated)
            {
                // 利用規約は試用開始時のみ確認する。
                // 試用中・試用終了後のライセンス認証から始まる通常起動では表示しない。
                if (!licenseExists && !BRTrial.Exists())
                {
                    using (frmAgreement fa = new frmAgreement())
                    {
                        fa.Location = this.Location;

                        if (fa.ShowDialog(this) != DialogResult.OK)
                        {
                            Close();
                            return;
                        }
                    }
                }

                if (!licenseExists && !BRTrial.Exists())
                {
                    using (frmTrialStart ft = new frmTrialStart())
                    {
                        ft.Location = this.Location;

                        if (ft.ShowDialog(this) != DialogResult.OK)
                        {
                            Close();
                            return;
                        }

                        frmTrialStart.StartMode startMode;

                        startMode = ft.SelectedMode;

                        switch (startMode)
                        {
                            case frmTrialStart.StartMode.Trial:
                                BRTrial.StartTrial();
                                break;

                            case frmTrialStart.StartMode.License:
                                using (frmLicense fl = new frmLicense())
                                {
                                    fl.Location = this.Location;

                                    if (fl.ShowDialog(this) != DialogResult.OK)
                                    {
                                        Close();
                                        return;
                                    }
                                }

                                isActivated = BRLicense.IsActivated();

                                if (!isActivated)
                                {
                                    Close();
                                    return;
                                }
                                break;

                            default:
                                Close();
                                return;
                        }
                    }
                }
                else if (BRTrial.Exists()
                    && !BRTrial.IsValid())
                {
                    // 試用期間終了時はモードにかかわらず
                    // 毎日バックアップを停止しておく。
                    Module1.DisableDailyTask();

                    // 毎日バックアップでの起動時は画面を表示せず終了する
                    if (isDaily)
                    {
                        Close();
                        return;
                    }

                    using (frmTrialExpired fe = new frmTrialExpired())
                    {
                        fe.Location = this.Location;

                        if (fe.ShowDialog(this) != DialogResult.OK)
                        {
                            Close();
                            return;
                        }

                        frmTrialExpired.ExpiredMode expiredMode = fe.SelectedMode;

                        if (expiredMode == frmTrialExpired.ExpiredMode.License)
                        {
                            using (frmLicense fl = new frmLicense())
                            {
                                fl.Location = this.Location;

                                if (fl.ShowDialog(this) != DialogResult.OK)
                                {
                                    Close();
                                    return;
                                }
                            }

                            isActivated = BRLicense.IsActivated();

                            if (!isActivated)
                            {
                                Close();
                                return;
                            }

                            // The daily task that was turned off above is only turned back on
                            // after activation succeeds.
                            Module1.EnableDailyTask();
                        }
                        else
                        {
                            Close();
                            return;
                        }

                    }
                }

                if (!isActivated)
                {
                    int remainDays =
                        BRTrial.DaysRemaining();

                    DateTime? lastDate =
                        BRTrial.GetLastTrialDate();

                    // The trial end date appears only in the last 1 to 3 days, and only when a
                    // last trial date is known.
                    if (remainDays >= 1 &&
                        remainDays <= 3 &&
                        lastDate.HasValue)
                    {
                        lblTrialRemaining.Text =
                            "無料試用期間は" +
                            lastDate.Value.ToString("M月d日") +
                            "までです。";

                        lblTrialRemaining.Visible = true;
                    }
                }
            }

            // If any of the three settings files is missing, the settings dialog opens and the
            // rest of the setup, such as frmLoad_PreLoad, is skipped for this launch.
            if (!File.Exists(Module1.fn_budir) ||
                !File.Exists(Module1.dirSet + "\\exdir.xml") ||
                !File.Exists(Module1.dirSet + "\\exfile.xml"))
            {
                // 設定が未完了の場合は
                // バックアップ設定画面を開く
                Form3 fb3 = new Form3();
                fb3.Location = this.Location;
                fb3.ShowDialog(this);
            }
            else
            {
                if (!isDaily)
                {
                    MyProject.Forms.frmSplash.Show(this);
                    MyProject.Forms.frmSplash.Invalidate(true);
                    MyProject.Forms.frmSplash.Update();
                    Application.DoEvents();
                }

                string driveTarget = Module1.pbBuTarget;

                if (!string.IsNullOrWhiteSpace(driveTarget))
                {
                    string driveRoot = Path.GetPathRoot(driveTarget);

                    if (driveRoot == null ||
                        driveRoot.Trim() == "" ||
                        !Directory.Exists(driveRoot))
                    {
                        lblFreeSpace.Text = "ドライブ未接続";
                        pnlDriveUsed.Width = 0;
                        pnlDriveUsed.BackColor = Color.Red;

                        tmr_drv.Start();
                    }
                }

                frmLoad_PreLoad();
            }
            
            loading = false;
            Opacity = 1;
            initializing = false;

            MyProject.Forms.frmSplash.Close();
        }
        private void Timer1_Tick(object sender, EventArgs e)
        {
            SendInput.MouseSendInput(0, 0, 0, 1);
        }

        private void Timer2_Tick(object sender, EventArgs e)
        {
            if (Module1.fStart)
            {
                // Timer2 ticks every 1000 ms, so the shutdown starts after TimeLimit ticks, about
                // 3 minutes. Example: shutdownCount = 55 leaves 125 seconds, shown as 2 min 5 s.
                int tickCount = checked(Module1.shutdownCount + 1);

                Module1.shutdownCount = tickCount;

                if (tickCount > Module1.TimeLimit)
                {
                    Label1.Text = string.Empty;
                    Timer2.Stop();
                    Module1.fStart = false;
                    Module1.shutdownCount = 0;
                    Button3.Enabled = false;
                    Timer1.Stop();
                    ShutdownComputer();
                }
                else
                {
                    int remainSeconds = checked(Module1.TimeLimit - Module1.shutdownCount);

                    int minutes = remainSeconds / 60;
                    int seconds = remainSeconds % 60;

                    Button3.Enabled = true;

                    Label1.Text =
                        "完了しました。　" +
                        minutes.ToString() +
                        " 分 " +
                        seconds.ToString() +
                        " 秒後にシャットダウンに移行します。";

                    // Five seconds before shutdown, the buttons that would start a new backup or
                    // an immediate shutdown are disabled. Button3, which cancels, stays enabled.
                    if (remainSeconds == 5)
                    {
                        Button2.Enabled = false;
                        cmd_shuttdown.Enabled = false;
                    }
                }
            }
        }

        private void Timer3_Tick(object sender, EventArgs e)
        {
            string checkingText = "ファイルをチェックしています";
            string currentText = Label1.Text;

            // Cycles the label through zero to three dots on each tick. Any other text means the
            // checking phase is over, so the timer stops itself.
            if (currentText == checkingText)
            {
                Label1.Text = checkingText + "  ・";
                return;
            }

            if (currentText == checkingText + "  ・")
            {
                Label1.Text = checkingText + "  ・ ・";
                return;
            }

            if (currentText == checkingText + "  ・ ・")
            {
                Label1.Text = checkingText + "  ・ ・ ・";
                return;
            }

            if (currentText == checkingText + "  ・ ・ ・")
            {
                Label1.Text = checkingText;
                return;
            }

            Timer3.Stop();
        }

        /// <summary>
        /// Sets the schedule controls back to the values loaded at startup, undoing any unsaved
        /// changes.
        /// </summary>
        private void RestoreScheduleSetting()
        {
            if (originalAutoBu == 1)
            {
                rdoStartupShutdown.Checked = true;
            }
            else
            {
                rdoDailyBackup.Checked = true;
            }

            cmbHour.SelectedItem = originalDailyHour.ToString("00");
            cmbMinute.SelectedItem = originalDailyMinute.ToString("00");
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes caused by an update hand-off or by a duplicate launch skip both the busy
            // check and the schedule save.
            if (!Module1.IsUpdating && !Module1.IsDuplicate)
            {
                // noClose is 1 while a backup is running, and closing is refused until it is
                // cleared.
                if (Module1.noClose == 1)
                {
                    e.Cancel = true;
                    return;
                }

                string[] args = Environment.GetCommandLineArgs();
                bool isDaily = args.Any(arg =>
                    arg.Equals("/daily", StringComparison.OrdinalIgnoreCase));
                bool isResult = args.Any(arg =>
                    arg.Equals("/result", StringComparison.OrdinalIgnoreCase));

                // Schedule changes are saved only in an interactive session. "/daily" and
                // "/result" launches must not change the stored setting.
                if (!isDaily && !isResult)
                {
                    int newAutoBu = rdoStartupShutdown.Checked ? 1 : 0;

                    int dailyHour = Conversions.ToInteger(cmbHour.SelectedItem);
                    int dailyMinute = Conversions.ToInteger(cmbMinute.SelectedItem);
                    string taskErr = "";

                    // 毎日バックアップから起動時バックアップへ切り替える場合は
                    // 先に毎日バックアップのタスクを解除する。
                    if (originalAutoBu == 0 &&
                        newAutoBu == 1 &&
                        !ModuleTaskScheduler.DeleteDailyTask(ref taskErr))
                    {
                        MessageBox.Show(
                            "毎日バックアップの設定を解除できませんでした。" +
                            Environment.NewLine + Environment.NewLine +
                            taskErr,
                            "BackupRobo",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        e.Cancel = true;
                        return;
                    }

                    // 毎日バックアップへ切り替えた場合、または時刻を変更した場合だけ
                    // 毎日バックアップを再設定する
                    bool registerDailyTask = false;
                    // The task is registered again only when switching to daily mode, or when the
                    // daily hour or minute differs from the values loaded at startup. Re-saving
                    // the same time does not ask for the password again.
                    if (newAutoBu == 0)
                    {
                        if (originalAutoBu == 1)
                        {
                            registerDailyTask = true;
                        }
                        else if (originalDailyHour != dailyHour || originalDailyMinute != dailyMinute)
                        {
                            registerDailyTask = true;
                        }
                    }

                    if (registerDailyTask)
                    {
                        string loginPassword = "";
                        bool noPassword = false;

                        using (frmPwd fPwd = new frmPwd())
                        {
                            // Cancelling the password prompt puts the radio buttons and time back
                            // to the loaded values and keeps the form open. A closed form is
                            // therefore never left with an unregistered schedule.
                            if (fPwd.ShowDialog(this) != DialogResult.OK)
                            {
                                RestoreScheduleSetting();

                                e.Cancel = true;
                                return;
                            }

                            loginPassword = fPwd.PasswordText;
                            noPassword = fPwd.NoPassword;
                        }

                        taskErr = "";
                        if (!ModuleTaskScheduler.CreateDailyTask(
                                dailyHour,
                                dailyMinute,
                                loginPassword,
                                noPassword,
                                ref taskErr))
                        {
                            loginPassword = "";

                            MessageBox.Show(
                                "毎日バックアップを設定できませんでした。" +
                                Environment.NewLine + Environment.NewLine +
                                "Windowsのログオンパスワードを確認してください。" +
                                Environment.NewLine +
                                "※ Windows HelloのPINではありません。" +
                                Environment.NewLine + Environment.NewLine +
                                "詳細：" + taskErr,
                                "BackupRobo",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                            // When registration fails, the on-screen schedule is also reset, so
                            // the next close does not save a mode whose task was never created.
                            RestoreScheduleSetting();

                            e.Cancel = true;
                            return;
                        }
                        // 毎日バックアップ後の結果表示も
                        // Windows標準のタスク機能で実行する。
                        string resultMsg = "";
                        // A failure here is only reported. The daily task is still in place, so
                        // the close goes on and the setting is saved.
                        if (!ModuleTaskScheduler.CreateResultTask(
                                ref resultMsg))
                        {
                            MessageBox.Show(
                                "バックアップ結果表示の設定を登録できませんでした。" +
                                Environment.NewLine + Environment.NewLine +
                                "詳細：" + resultMsg,
                                "BackupRobo",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        // The password is cleared as soon as task registration no longer needs it.
                        loginPassword = "";
                        // The wake-timer question is asked only when wake timers are off. Without
                        // them, a daily run scheduled while the PC sleeps would not start.
                        if (!Module1.IsWakeTimerEnabled())
                        {
                            DialogResult powerResult =
                                MessageBox.Show(
                                    "毎日バックアップをスリープ中でも実行できるように、" + Environment.NewLine +
                                    "Windowsの電源設定を変更します。" + Environment.NewLine + Environment.NewLine +
                                    "よろしいですか？",
                                    "電源設定",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question);

                            if (powerResult == DialogResult.Yes)
                            {
                                if (!Module1.EnableWakeTimer())
                                {
                                    MessageBox.Show(
                                        "Windowsの電源設定を変更できませんでした。" + Environment.NewLine + Environment.NewLine +
                                        "スリープ中に自動バックアップを実行する場合は、" + Environment.NewLine +
                                        "電源設定の「スリープ解除タイマーの許可」を" + Environment.NewLine +
                                        "「有効」にしてください。",
                                        "電源設定をご確認ください",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                                }
                            }
                        }
                    }

                    // The in-memory settings and auto_bu.xml are updated only after every task
                    // step above has succeeded or been accepted.
                    Module1.pbauto_bu = newAutoBu;
                    Module1.pbdaily_hour = dailyHour;
                    Module1.pbdaily_minute = dailyMinute;

                    string autoBuPath = Module1.dirSet + "\\auto_bu.xml";

                    var clsSave =
                        new Class1.clsSettingSave2();

                    clsSave.auto_bu = Module1.pbauto_bu;
                    clsSave.daily_hour = Module1.pbdaily_hour;
                    clsSave.daily_minute = Module1.pbdaily_minute;

                    var serializer =
                        new System.Xml.Serialization.XmlSerializer(
                            typeof(Class1.clsSettingSave2));

                    // The file is written as UTF-8 without a byte-order mark and replaces any
                    // earlier auto_bu.xml.
                    using (var sw =
                        new StreamWriter(
                            autoBuPath,
                            false,
                            new System.Text.UTF8Encoding(false)))
                    {
                        serializer.Serialize(sw, clsSave);
                    }

                    if (registerDailyTask)
                    {
                        MyProject.Forms.frmMessage.SetMessage(
                            dailyHour, dailyMinute);
                        MyProject.Forms.frmMessage.ShowDialog(this);
                    }


                }
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // appMutex is non-null only in the instance that created and owns the mutex.
            // Duplicates clear it during Load, so only the owner calls ReleaseMutex.
            if (Module1.appMutex != null)
            {
                Module1.appMutex.ReleaseMutex();
                Module1.appMutex.Dispose();
                Module1.appMutex = null;
            }
        }
        private void バックアップの履歴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form4 frLog = new Form4();

            frLog.Location = this.Location;

            frLog.ShowDialog(this);
        }

        private void アプリケーションを終了するToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void バックアップのみToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartBackupOnly();
        }

        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyProject.Forms.Form6.Location = this.Location;
            MyProject.Forms.Form6.ShowDialog(this);
        }

        private void cmd_shuttdown_Click(object sender, EventArgs e)
        {
            ShutdownComputer();
        }

        private void バックアップ設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form3 f3 =
                new Form3
                {
                    backupMode = rdoStartupShutdown.Checked ? 1 : 0,
                    dailyHour = Conversions.ToInteger(cmbHour.SelectedItem),
                    dailyMinute = Conversions.ToInteger(cmbMinute.SelectedItem)
                };

            f3.Location = Location;
            f3.ShowDialog(this);
        }
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                if (Button3.Enabled)
                {
                    Button3.PerformClick();
                }
            }
        }
        private void バックアップしてシャットダウンToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cmd_bu.PerformClick();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            // This only acts while the countdown is running. It stops the countdown and leaves the
            // backup result as it is.
            if (Module1.fStart)
            {
                MyProject.Forms.Form5.Close();
                MyProject.Forms.Form5.Dispose();

                Label1.Text = "完了しました。";

                Timer2.Stop();
                Module1.fStart = false;
                Module1.shutdownCount = 0;
                Button3.Enabled = false;

                TopMost = false;

                Module1.noClose = 0;
                Label3.Visible = false;

                MenuStrip1.Enabled = true;

                rdoStartupShutdown.Enabled = true;
                rdoDailyBackup.Enabled = true;

                cmbHour.Enabled = rdoDailyBackup.Checked;
                cmbMinute.Enabled = rdoDailyBackup.Checked;

                cmd_bu.Enabled = true;
            }
        }
        /// <summary>
        /// Stops the run. Every process named Robocopy is killed, not only the one this app
        /// started, and all controls are enabled again.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            Module1.buStop = 1;

            Label1.Text = "中止しました！";

            Button1.Enabled = false;
            ProgressBar1.Value = 0;

            if (Timer3.Enabled)
            {
                Timer3.Stop();
            }

            if (BackgroundWorker1.IsBusy)
            {
                BackgroundWorker1.CancelAsync();
            }

            var ps = Process.GetProcessesByName("Robocopy");
            foreach (var p in ps)
            {
                p.Kill();
            }

            Module1.noClose = 0;
            Label3.Visible = false;

            Timer2.Stop();
            Module1.fStart = false;

            TopMost = false;

            MyProject.Forms.Form5.Close();
            MyProject.Forms.Form5.Dispose();

            rdoStartupShutdown.Enabled = true;
            rdoDailyBackup.Enabled = true;

            MenuStrip1.Enabled = true;

            cmd_bu.Enabled = true;
            Button2.Enabled = true;
            cmd_shuttdown.Enabled = true;
        }

        private void ToolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void ToolTip2_Popup(object sender, PopupEventArgs e)
        {

        }

        private void rdoDailyBackup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoDailyBackup.Checked)
            {
                cmbHour.Enabled = true;
                cmbMinute.Enabled = true;

                lblSignoutMsg.Visible = true;

                if (!initializing)
                {

                    settingChanged = true;

                    // When daily mode is picked with no time selected, 02:00 is the default.
                    if (cmbHour.SelectedIndex == -1)
                    {
                        cmbHour.SelectedItem = "02";
                    }

                    if (cmbMinute.SelectedIndex == -1)
                    {
                        cmbMinute.SelectedItem = "00";
                    }

                    // The hour list opens only for a user click, not while the form is filling its
                    // controls.
                    if (!loading)
                    {
                        cmbHour.Focus();
                        cmbHour.DroppedDown = true;
                    }
                }
            }
            else
            {
                cmbHour.Enabled = false;
                cmbMinute.Enabled = false;

                lblSignoutMsg.Visible = false;
            }
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            // Backup-only goes through cmd_bu with buOnly set to 1, so the completion handler
            // skips the shutdown countdown.
            Module1.buOnly = 1;
            Button1.Enabled = true;
            Button3.Enabled = false;
            cmd_bu.PerformClick();
        }

        private void cmbHour_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                settingChanged = true;
            }
        }

        private void cmbMinute_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                settingChanged = true;
            }
        }

        private void サポートページToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Process.Start(BrowserStartInfo(Module1.WEB_SUPPORT));
        }

        /// <summary>
        /// Mono on Linux cannot shell-execute an address, so there the desktop's opener (xdg-open)
        /// is started with it.
        /// </summary>
        private static ProcessStartInfo BrowserStartInfo(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false };
            }

            return new ProcessStartInfo(url) { UseShellExecute = true };
        }

        private void BackupRoboホームページToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Process.Start(BrowserStartInfo(Module1.WEB_HOME));
        }

        private void 設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tmr_drv_Tick(object sender, EventArgs e)
        {
            string targetPath = Module1.pbBuTarget;

            // With no target, or a target that has no drive root, there is nothing to wait for, so
            // polling stops.
            if (string.IsNullOrWhiteSpace(targetPath))
            {
                tmr_drv.Stop();
                return;
            }

            string root = System.IO.Path.GetPathRoot(targetPath);

            if (string.IsNullOrWhiteSpace(root))
            {
                tmr_drv.Stop();
                return;
            }

            // When the drive reappears, the timer stops before the message box opens, so later
            // ticks cannot open a second box.
            if (System.IO.Directory.Exists(root))
            {
                tmr_drv.Stop();

                UpdateBackupInfo();

                Activate();
                BringToFront();

                MessageBox.Show(
                    "バックアップ先を認識しました。",
                    "BackupRobo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        [DebuggerNonUserCode]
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

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            ファイルToolStripMenuItem = new ToolStripMenuItem();
            バックアップのみToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem3 = new ToolStripSeparator();
            バックアップしてシャットダウンToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem4 = new ToolStripSeparator();
            アプリケーションを終了するToolStripMenuItem = new ToolStripMenuItem();
            ToolStripSeparator1 = new ToolStripSeparator();
            設定ToolStripMenuItem = new ToolStripMenuItem();
            バックアップ設定ToolStripMenuItem = new ToolStripMenuItem();
            表示ToolStripMenuItem = new ToolStripMenuItem();
            バックアップの履歴ToolStripMenuItem = new ToolStripMenuItem();
            ヘルプToolStripMenuItem = new ToolStripMenuItem();
            BackupRoboホームページToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem1 = new ToolStripSeparator();
            サポートページToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem2 = new ToolStripSeparator();
            バージョン情報ToolStripMenuItem = new ToolStripMenuItem();
            cmd_shuttdown = new Button();
            cmd_bu = new Button();
            Button1 = new Button();
            Button3 = new Button();
            Label1 = new Label();
            Label3 = new Label();
            BackgroundWorker1 = new BackgroundWorker();
            BackgroundWorker2 = new BackgroundWorker();
            Timer1 = new System.Windows.Forms.Timer(components);
            Timer2 = new System.Windows.Forms.Timer(components);
            Timer3 = new System.Windows.Forms.Timer(components);
            MenuStrip1 = new MenuStrip();
            lblBackupTarget = new Label();
            lblFreeSpace = new Label();
            Label2 = new Label();
            ProgressBar1 = new ProgressBar();
            pnlDriveBar = new Panel();
            pnlDriveUsed = new Panel();
            ToolTip1 = new ToolTip(components);
            lblBackupSource = new Label();
            ToolTip2 = new ToolTip(components);
            Label5 = new Label();
            Label6 = new Label();
            Label7 = new Label();
            gb1 = new GroupBox();
            Label8 = new Label();
            cmbMinute = new ComboBox();
            Label4 = new Label();
            rdoDailyBackup = new RadioButton();
            cmbHour = new ComboBox();
            rdoStartupShutdown = new RadioButton();
            Button2 = new Button();
            lblSignoutMsg = new Label();
            lblTrialRemaining = new Label();
            tmr_drv = new System.Windows.Forms.Timer(components);
            MenuStrip1.SuspendLayout();
            pnlDriveBar.SuspendLayout();
            gb1.SuspendLayout();
            this.SuspendLayout();
            //
            // ファイルToolStripMenuItem
            //
            ファイルToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { バックアップのみToolStripMenuItem, ToolStripMenuItem3, バックアップしてシャットダウンToolStripMenuItem, ToolStripMenuItem4, アプリケーションを終了するToolStripMenuItem });
            ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            ファイルToolStripMenuItem.Size = new Size(53, 20);
            ファイルToolStripMenuItem.Text = "ファイル";
            //
            // バックアップのみToolStripMenuItem
            //
            バックアップのみToolStripMenuItem.Name = "バックアップのみToolStripMenuItem";
            バックアップのみToolStripMenuItem.Size = new Size(205, 22);
            バックアップのみToolStripMenuItem.Text = "バックアップのみ";
            バックアップのみToolStripMenuItem.Click += new EventHandler(バックアップのみToolStripMenuItem_Click);
            //
            // ToolStripMenuItem3
            //
            ToolStripMenuItem3.Name = "ToolStripMenuItem3";
            ToolStripMenuItem3.Size = new Size(202, 6);
            //
            // バックアップしてシャットダウンToolStripMenuItem
            //
            バックアップしてシャットダウンToolStripMenuItem.Name = "バックアップしてシャットダウンToolStripMenuItem";
            バックアップしてシャットダウンToolStripMenuItem.Size = new Size(205, 22);
            バックアップしてシャットダウンToolStripMenuItem.Text = "バックアップしてシャットダウン";
            バックアップしてシャットダウンToolStripMenuItem.Click += new EventHandler(バックアップしてシャットダウンToolStripMenuItem_Click);
            //
            // ToolStripMenuItem4
            //
            ToolStripMenuItem4.Name = "ToolStripMenuItem4";
            ToolStripMenuItem4.Size = new Size(202, 6);
            //
            // アプリケーションを終了するToolStripMenuItem
            //
            アプリケーションを終了するToolStripMenuItem.Name = "アプリケーションを終了するToolStripMenuItem";
            アプリケーションを終了するToolStripMenuItem.Size = new Size(205, 22);
            アプリケーションを終了するToolStripMenuItem.Text = "アプリケーションを終了する";
            アプリケーションを終了するToolStripMenuItem.Click += new EventHandler(アプリケーションを終了するToolStripMenuItem_Click);
            //
            // ToolStripSeparator1
            //
            ToolStripSeparator1.Name = "ToolStripSeparator1";
            ToolStripSeparator1.Size = new Size(202, 6);
            //
            // 設定ToolStripMenuItem
            //
            設定ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { バックアップ設定ToolStripMenuItem });
            設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            設定ToolStripMenuItem.Size = new Size(43, 20);
            設定ToolStripMenuItem.Text = "設定";
            設定ToolStripMenuItem.Click += new EventHandler(設定ToolStripMenuItem_Click);
            //
            // バックアップ設定ToolStripMenuItem
            //
            バックアップ設定ToolStripMenuItem.Name = "バックアップ設定ToolStripMenuItem";
            バックアップ設定ToolStripMenuItem.Size = new Size(151, 22);
            バックアップ設定ToolStripMenuItem.Text = "バックアップ設定";
            バックアップ設定ToolStripMenuItem.Click += new EventHandler(バックアップ設定ToolStripMenuItem_Click);
            //
            // 表示ToolStripMenuItem
            //
            表示ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { バックアップの履歴ToolStripMenuItem });
            表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            表示ToolStripMenuItem.Size = new Size(43, 20);
            表示ToolStripMenuItem.Text = "履歴";
            //
            // バックアップの履歴ToolStripMenuItem
            //
            バックアップの履歴ToolStripMenuItem.Name = "バックアップの履歴ToolStripMenuItem";
            バックアップの履歴ToolStripMenuItem.Size = new Size(161, 22);
            バックアップの履歴ToolStripMenuItem.Text = "バックアップの履歴";
            バックアップの履歴ToolStripMenuItem.Click += new EventHandler(バックアップの履歴ToolStripMenuItem_Click);
            //
            // ヘルプToolStripMenuItem
            //
            ヘルプToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { BackupRoboホームページToolStripMenuItem, ToolStripMenuItem1, サポートページToolStripMenuItem, ToolStripMenuItem2, バージョン情報ToolStripMenuItem });
            ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            ヘルプToolStripMenuItem.Size = new Size(48, 20);
            ヘルプToolStripMenuItem.Text = "ヘルプ";
            //
            // BackupRoboホームページToolStripMenuItem
            //
            BackupRoboホームページToolStripMenuItem.Name = "BackupRoboホームページToolStripMenuItem";
            BackupRoboホームページToolStripMenuItem.Size = new Size(199, 22);
            BackupRoboホームページToolStripMenuItem.Text = "BackupRobo ホームページ";
            BackupRoboホームページToolStripMenuItem.Click += new EventHandler(BackupRoboホームページToolStripMenuItem_Click);
            //
            // ToolStripMenuItem1
            //
            ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            ToolStripMenuItem1.Size = new Size(196, 6);
            //
            // サポートページToolStripMenuItem
            //
            サポートページToolStripMenuItem.Name = "サポートページToolStripMenuItem";
            サポートページToolStripMenuItem.Size = new Size(199, 22);
            サポートページToolStripMenuItem.Text = "サポートページ";
            サポートページToolStripMenuItem.Click += new EventHandler(サポートページToolStripMenuItem_Click);
            //
            // ToolStripMenuItem2
            //
            ToolStripMenuItem2.Name = "ToolStripMenuItem2";
            ToolStripMenuItem2.Size = new Size(196, 6);
            //
            // バージョン情報ToolStripMenuItem
            //
            バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            バージョン情報ToolStripMenuItem.Size = new Size(199, 22);
            バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            バージョン情報ToolStripMenuItem.Click += new EventHandler(バージョン情報ToolStripMenuItem_Click);
            //
            // cmd_shuttdown
            //
            cmd_shuttdown.Location = new Point(70, 185);
            cmd_shuttdown.Name = "cmd_shuttdown";
            cmd_shuttdown.Size = new Size(129, 23);
            cmd_shuttdown.TabIndex = 3;
            cmd_shuttdown.Text = "すぐにシャットダウン";
            cmd_shuttdown.UseVisualStyleBackColor = true;
            cmd_shuttdown.Click += new EventHandler(cmd_shuttdown_Click);
            //
            // cmd_bu
            //
            cmd_bu.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            cmd_bu.ForeColor = SystemColors.GrayText;
            cmd_bu.Location = new Point(223, 158);
            cmd_bu.Name = "cmd_bu";
            cmd_bu.Size = new Size(385, 76);
            cmd_bu.TabIndex = 4;
            cmd_bu.Text = "バックアップしてシャットダウン";
            cmd_bu.UseVisualStyleBackColor = true;
            cmd_bu.Click += new EventHandler(cmd_bu_Click);
            //
            // Button1
            //
            Button1.Enabled = false;
            Button1.Location = new Point(70, 264);
            Button1.Name = "Button1";
            Button1.Size = new Size(129, 23);
            Button1.TabIndex = 5;
            Button1.Text = "バックアップを中止";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += new EventHandler(Button1_Click);
            //
            // Button3
            //
            Button3.Enabled = false;
            Button3.Location = new Point(70, 211);
            Button3.Name = "Button3";
            Button3.RightToLeft = RightToLeft.Yes;
            Button3.Size = new Size(129, 23);
            Button3.TabIndex = 6;
            Button3.Text = "シャットダウンを中止";
            Button3.UseVisualStyleBackColor = true;
            Button3.Click += new EventHandler(Button3_Click);
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Location = new Point(225, 243);
            Label1.Name = "Label1";
            Label1.Size = new Size(13, 12);
            Label1.TabIndex = 10;
            Label1.Text = "\u3000";
            //
            // Label3
            //
            Label3.AutoSize = true;
            Label3.Location = new Point(260, 299);
            Label3.Name = "Label3";
            Label3.Size = new Size(288, 12);
            Label3.TabIndex = 12;
            Label3.Text = "--- バックアップ中は、この画面を閉じることはできません。---";
            Label3.Visible = false;
            //
            // BackgroundWorker1
            //
            BackgroundWorker1.DoWork += new DoWorkEventHandler(BackgroundWorker1_DoWork);
            BackgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker1_ProgressChanged);
            BackgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker1_RunWorkerCompleted);
            //
            // Timer1
            //
            Timer1.Tick += new EventHandler(Timer1_Tick);
            //
            // Timer2
            //
            Timer2.Tick += new EventHandler(Timer2_Tick);
            //
            // Timer3
            //
            Timer3.Tick += new EventHandler(Timer3_Tick);
            //
            // MenuStrip1
            //
            MenuStrip1.Items.AddRange(new ToolStripItem[] { ファイルToolStripMenuItem, 設定ToolStripMenuItem, 表示ToolStripMenuItem, ヘルプToolStripMenuItem });
            MenuStrip1.Location = new Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new Size(800, 24);
            MenuStrip1.TabIndex = 13;
            MenuStrip1.Text = "MenuStrip1";
            //
            // lblBackupTarget
            //
            lblBackupTarget.AutoEllipsis = true;
            lblBackupTarget.Location = new Point(144, 365);
            lblBackupTarget.Name = "lblBackupTarget";
            lblBackupTarget.Size = new Size(354, 14);
            lblBackupTarget.TabIndex = 14;
            lblBackupTarget.Text = "未設定";
            //
            // lblFreeSpace
            //
            lblFreeSpace.AutoSize = true;
            lblFreeSpace.Location = new Point(144, 387);
            lblFreeSpace.Name = "lblFreeSpace";
            lblFreeSpace.Size = new Size(13, 12);
            lblFreeSpace.TabIndex = 15;
            lblFreeSpace.Text = "\u3000";
            //
            // Label2
            //
            Label2.BorderStyle = BorderStyle.Fixed3D;
            Label2.Location = new Point(68, 327);
            Label2.Name = "Label2";
            Label2.Size = new Size(657, 2);
            Label2.TabIndex = 17;
            //
            // ProgressBar1
            //
            ProgressBar1.Location = new Point(223, 264);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new Size(385, 23);
            ProgressBar1.TabIndex = 9;
            //
            // pnlDriveBar
            //
            pnlDriveBar.BackColor = Color.WhiteSmoke;
            pnlDriveBar.BorderStyle = BorderStyle.FixedSingle;
            pnlDriveBar.Controls.Add(pnlDriveUsed);
            pnlDriveBar.Location = new Point(70, 412);
            pnlDriveBar.Name = "pnlDriveBar";
            pnlDriveBar.Size = new Size(354, 16);
            pnlDriveBar.TabIndex = 18;
            //
            // pnlDriveUsed
            //
            pnlDriveUsed.BackColor = Color.DodgerBlue;
            pnlDriveUsed.Location = new Point(0, 0);
            pnlDriveUsed.Name = "pnlDriveUsed";
            pnlDriveUsed.Size = new Size(0, 18);
            pnlDriveUsed.TabIndex = 1;
            //
            // ToolTip1
            //
            ToolTip1.Popup += new PopupEventHandler(ToolTip1_Popup);
            //
            // lblBackupSource
            //
            lblBackupSource.AutoEllipsis = true;
            lblBackupSource.Location = new Point(144, 341);
            lblBackupSource.Name = "lblBackupSource";
            lblBackupSource.Size = new Size(354, 14);
            lblBackupSource.TabIndex = 20;
            lblBackupSource.Text = "未設定";
            //
            // ToolTip2
            //
            ToolTip2.Popup += new PopupEventHandler(ToolTip2_Popup);
            //
            // Label5
            //
            Label5.Location = new Point(68, 341);
            Label5.Name = "Label5";
            Label5.Size = new Size(74, 14);
            Label5.TabIndex = 21;
            Label5.Text = "バックアップ元：";
            //
            // Label6
            //
            Label6.Location = new Point(68, 365);
            Label6.Name = "Label6";
            Label6.Size = new Size(74, 14);
            Label6.TabIndex = 22;
            Label6.Text = "バックアップ先：";
            //
            // Label7
            //
            Label7.Location = new Point(68, 387);
            Label7.Name = "Label7";
            Label7.Size = new Size(74, 14);
            Label7.TabIndex = 23;
            Label7.Text = "空き容量：";
            //
            // gb1
            //
            gb1.Controls.Add(Label8);
            gb1.Controls.Add(cmbMinute);
            gb1.Controls.Add(Label4);
            gb1.Controls.Add(rdoDailyBackup);
            gb1.Controls.Add(cmbHour);
            gb1.Controls.Add(rdoStartupShutdown);
            gb1.Location = new Point(70, 26);
            gb1.Name = "gb1";
            gb1.Size = new Size(538, 71);
            gb1.TabIndex = 24;
            gb1.TabStop = false;
            //
            // Label8
            //
            Label8.AutoSize = true;
            Label8.Location = new Point(170, 48);
            Label8.Name = "Label8";
            Label8.Size = new Size(260, 12);
            Label8.TabIndex = 27;
            Label8.Text = "分 にバックアップする\u3000\u3000※PCはシャットダウンされません";
            //
            // cmbMinute
            //
            cmbMinute.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMinute.FormattingEnabled = true;
            cmbMinute.Location = new Point(125, 42);
            cmbMinute.Name = "cmbMinute";
            cmbMinute.Size = new Size(39, 20);
            cmbMinute.TabIndex = 27;
            cmbMinute.SelectedIndexChanged += new EventHandler(cmbMinute_SelectedIndexChanged);
            //
            // Label4
            //
            Label4.AutoSize = true;
            Label4.Location = new Point(110, 48);
            Label4.Name = "Label4";
            Label4.Size = new Size(17, 12);
            Label4.TabIndex = 26;
            Label4.Text = "時";
            //
            // rdoDailyBackup
            //
            rdoDailyBackup.AutoSize = true;
            rdoDailyBackup.Location = new Point(21, 46);
            rdoDailyBackup.Name = "rdoDailyBackup";
            rdoDailyBackup.Size = new Size(47, 16);
            rdoDailyBackup.TabIndex = 1;
            rdoDailyBackup.TabStop = true;
            rdoDailyBackup.Text = "毎日";
            rdoDailyBackup.UseVisualStyleBackColor = true;
            rdoDailyBackup.CheckedChanged += new EventHandler(rdoDailyBackup_CheckedChanged);
            //
            // cmbHour
            //
            cmbHour.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbHour.FormattingEnabled = true;
            cmbHour.Location = new Point(65, 42);
            cmbHour.Name = "cmbHour";
            cmbHour.Size = new Size(39, 20);
            cmbHour.TabIndex = 26;
            cmbHour.SelectedIndexChanged += new EventHandler(cmbHour_SelectedIndexChanged);
            //
            // rdoStartupShutdown
            //
            rdoStartupShutdown.AutoSize = true;
            rdoStartupShutdown.Location = new Point(21, 18);
            rdoStartupShutdown.Name = "rdoStartupShutdown";
            rdoStartupShutdown.Size = new Size(340, 16);
            rdoStartupShutdown.TabIndex = 0;
            rdoStartupShutdown.TabStop = true;
            rdoStartupShutdown.Text = "BackupRobo起動時に 「 バックアップしてシャットダウン 」 を実行する";
            rdoStartupShutdown.UseVisualStyleBackColor = true;
            //
            // Button2
            //
            Button2.Location = new Point(70, 158);
            Button2.Name = "Button2";
            Button2.Size = new Size(129, 23);
            Button2.TabIndex = 25;
            Button2.Text = "バックアップのみ実行";
            Button2.UseVisualStyleBackColor = true;
            Button2.Click += new EventHandler(Button2_Click);
            //
            // lblSignoutMsg
            //
            lblSignoutMsg.AutoSize = true;
            lblSignoutMsg.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            lblSignoutMsg.ForeColor = Color.Olive;
            lblSignoutMsg.Location = new Point(101, 118);
            lblSignoutMsg.Name = "lblSignoutMsg";
            lblSignoutMsg.Size = new Size(397, 13);
            lblSignoutMsg.TabIndex = 26;
            lblSignoutMsg.Text = "※ 時刻を設定したら、BackupRoboを閉じて設定を完了してください。";
            lblSignoutMsg.Visible = false;
            //
            // lblTrialRemaining
            //
            lblTrialRemaining.AutoSize = true;
            lblTrialRemaining.Location = new Point(551, 412);
            lblTrialRemaining.Name = "lblTrialRemaining";
            lblTrialRemaining.Size = new Size(176, 12);
            lblTrialRemaining.TabIndex = 27;
            lblTrialRemaining.Text = "無料試用期間は8月18日までです。";
            lblTrialRemaining.Visible = false;
            //
            // tmr_drv
            //
            tmr_drv.Interval = 2000;
            tmr_drv.Tick += new EventHandler(tmr_drv_Tick);
            //
            // Form1
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(800, 450);
            this.Controls.Add(lblTrialRemaining);
            this.Controls.Add(lblSignoutMsg);
            this.Controls.Add(Button2);
            this.Controls.Add(gb1);
            this.Controls.Add(Label7);
            this.Controls.Add(Label6);
            this.Controls.Add(Label5);
            this.Controls.Add(lblBackupSource);
            this.Controls.Add(pnlDriveBar);
            this.Controls.Add(Label2);
            this.Controls.Add(lblFreeSpace);
            this.Controls.Add(lblBackupTarget);
            this.Controls.Add(Label3);
            this.Controls.Add(Label1);
            this.Controls.Add(ProgressBar1);
            this.Controls.Add(Button3);
            this.Controls.Add(Button1);
            this.Controls.Add(cmd_bu);
            this.Controls.Add(cmd_shuttdown);
            this.Controls.Add(MenuStrip1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MyBackUpRobo";
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            pnlDriveBar.ResumeLayout(false);
            gb1.ResumeLayout(false);
            gb1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
