/*
 * A settings window for backups: the source folder, the target folder, whether one or seven
 * generations are kept, how many days of logs are kept, and the excluded folders, files and
 * wildcard patterns. Load fills the controls from values already held in Module1. The Save button
 * checks the target and creates a top folder with Daily, Weekly and Logs under it. It then checks
 * that the folder boxes hold existing paths, writes budir.xml, exdir.xml, exfile.xml and
 * auto_bu.xml into Module1.dirSet, and refreshes Form1. Closing and Cancel both test for the
 * settings files, so the window cannot simply be dismissed before a first save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using MyBackupRobo.My;

namespace MyBackupRobo
{
    public partial class Form3 : Form
    {
        /// <summary>
        /// True when any of the three settings files was missing at load time. Save then turns
        /// automatic backup on and sets Module1.SkipAutoBackupOnce.
        /// </summary>
        private bool isFirstSetup;
        public int backupMode;
        public int dailyHour;
        public int dailyMinute;

        /// <summary>
        /// Only the form-level Closing and Load handlers are attached here; the control handlers
        /// are wired inside InitializeComponent.
        /// </summary>
        public Form3()
        {
            FormClosing += Form3_FormClosing;
            Load += Form3_Load;
            InitializeComponent();
        }

        /// <summary>
        /// The designer components are released only on an explicit dispose. The base call sits in
        /// finally so it runs even if releasing them throws.
        /// </summary>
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

        /// <summary>
        /// The three File.Exists calls are joined with a non-short-circuit |, so all of them run
        /// and any missing file counts as incomplete setup. Answering No cancels the close and
        /// returns focus to the source box. Yes ends the whole application.
        /// </summary>
        private void Form3_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!File.Exists(Module1.fn_budir) | !File.Exists(Module1.dirSet + @"\exdir.xml") | !File.Exists(Module1.dirSet + @"\exfile.xml"))
            {
                if (MessageBox.Show("バックアップ設定が完了していません！\r\n\r\n設定を中止してアプリケーションを終了しますか?", "確認",
                        MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                    TextBox1.Focus();
                }
                else
                {
                    // The handler removes itself before calling Close again, so the nested close
                    // does not show the same prompt a second time.
                    FormClosing -= Form3_FormClosing;
                    Close();
                    Application.Exit();
                }
            }
            else
            {
                // The Form1 menu is enabled again only when all three settings files exist.
                MyProject.Forms.Form1.MenuStrip1.Enabled = true;
            }
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            // This uses the same three-file test as closing and Cancel, evaluated once when the
            // form opens.
            isFirstSetup = !File.Exists(Module1.fn_budir) || !File.Exists(Module1.dirSet + @"\exdir.xml") || !File.Exists(Module1.dirSet + @"\exfile.xml");
            Text = Module_Version.MakeTitle("環境設定");
            // バックアップ元の表示
            if (Module1.pbBuSource != null)
            {
                TextBox1.Text = Module1.pbBuSource;
            }
            else
            {
                TextBox1.Text = "";
            }

            if (Module1.pbBuTarget != null)
            {
                // 保存先は Daily/Weekly 付きの値で保存されているため、
                // 設定画面ではユーザー指定の本来の保存先（末尾の Daily/Weekly を除いた親フォルダ）に戻して表示する。
                string pbDisplay = Module1.pbBuTarget.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Example: a stored target of "E:\Backup\Daily\" is trimmed to "E:\Backup\Daily",
                // its leaf is "Daily", and the box shows "E:\Backup". The leaf is matched
                // case-insensitively.
                string pbLeaf = Path.GetFileName(pbDisplay);
                if (string.Equals(pbLeaf, "Daily", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(pbLeaf, "Weekly", StringComparison.OrdinalIgnoreCase))
                {
                    string pbParent = Path.GetDirectoryName(pbDisplay);
                    // GetDirectoryName yields an empty string or null when there is no parent (for
                    // example a bare "Daily"), and then the trimmed value is shown as it is.
                    TextBox2.Text = string.IsNullOrEmpty(pbParent) ? pbDisplay : pbParent;
                }
                else
                {
                    TextBox2.Text = pbDisplay;
                }
            }
            else
            {
                TextBox2.Text = "";
            }

            // A stored value of 0 is treated as unset, so the box shows the default of 7 days.
            if (Module1.buLogDel != 0)
            {
                TextBox5.Text = Convert.ToString(Module1.buLogDel);
            }
            else
            {
                TextBox5.Text = Convert.ToString(7);
            }

            if (Module1.exWildSave != null)
            {
                TextBox4.Text = Module1.exWildSave;
            }
            else
            {
                TextBox4.Text = "";
            }

            // Only buType 1 selects the latest-only option; every other stored value selects the
            // one-week option.
            if (Module1.buType == 1)
            {
                rdoGeneration1.Checked = true;
            }
            else
            {
                rdoGeneration7.Checked = true;
            }

            // Null entries, entries with a null exDir, and values that are blank after trimming
            // are skipped. The trimmed text is what is listed.
            ListBox1.Items.Clear();
            if (Module1.loadAry1 != null)
            {
                foreach (Class1.clsSettingSave stLoad in Module1.loadAry1)
                {
                    if (stLoad is not null && stLoad.exDir is not null)
                    {
                        string sLoad = stLoad.exDir.Trim();
                        if (string.Equals(sLoad, "", StringComparison.Ordinal) == false)
                        {
                            ListBox1.Items.Add(sLoad);
                        }
                    }
                }
            }

            // The file list follows the same rules as the folder list above, reading exFiles
            // instead.
            ListBox2.Items.Clear();
            if (Module1.loadAry2 != null)
            {
                foreach (Class1.clsSettingSave stLoad in Module1.loadAry2)
                {
                    if (stLoad is not null && stLoad.exFiles is not null)
                    {
                        string sLoad = stLoad.exFiles.Trim();
                        if (string.Equals(sLoad, "", StringComparison.Ordinal) == false)
                        {
                            ListBox2.Items.Add(sLoad);
                        }
                    }
                }
            }

            // If exfile.xml is absent, two default file names are appended after any loaded
            // entries, and the wildcard box is overwritten with "*.tmp".
            if (File.Exists(Module1.dirSet + @"\exfile.xml") == false)
            {
                ListBox2.Items.Add("Thumbs.db");
                ListBox2.Items.Add("Desktop.ini");
                TextBox4.Text = "*.tmp";
            }
        }

        /// <summary>
        /// The dialog opens at a preset path and does not offer a new-folder button. Setting
        /// TextBox1.Text raises TextChanged, which re-evaluates the Save button.
        /// </summary>
        private void Button1_Click_1(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.Description = "バックアップするフォルダを指定してください。";
            dlg.RootFolder = Environment.SpecialFolder.Desktop;
            dlg.SelectedPath = @"C:\Users\";
            dlg.ShowNewFolderButton = false;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                TextBox1.Text = dlg.SelectedPath.ToString();
                TextBox1.Focus();
            }
        }

        /// <summary>
        /// Only file-drop data is accepted, shown as a copy; any other data is refused.
        /// </summary>
        private void TextBox1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Only the first dropped path is used, and only if it is an existing directory. A dropped
        /// file is ignored, and focus then moves to the target box.
        /// </summary>
        private void TextBox1_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (Directory.Exists(fileList[0].ToString()))
            {
                TextBox1.Text = fileList[0].ToString();
                TextBox2.Focus();
            }
        }

        /// <summary>
        /// Unlike the source picker, this dialog allows a new folder to be created.
        /// </summary>
        private void Button2_Click_1(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.Description = "バックアップ先フォルダを指定してください。";
            dlg.RootFolder = Environment.SpecialFolder.Desktop;
            dlg.SelectedPath = @"C:\";
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                TextBox2.Text = dlg.SelectedPath.ToString();
                TextBox2.Focus();
            }
        }

        private void TextBox2_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// This behaves like the source drop handler but leaves focus where it is.
        /// </summary>
        private void TextBox2_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (Directory.Exists(fileList[0].ToString()))
            {
                TextBox2.Text = fileList[0].ToString();
            }
        }

        /// <summary>
        /// Validation runs top to bottom and stops at the first failure: an empty target, a
        /// rootless target, the C drive, a missing drive, then folder creation. After that come the
        /// text-box existence checks and the same-folder check. Each failure leaves the form open.
        /// </summary>
        private void Button4_Click(object sender, EventArgs e)
        {
            // A blank source leaves buSource null. The value that is kept is untrimmed.
            string buSource = null;
            if (string.IsNullOrEmpty(TextBox1.Text) == false)
            {
                buSource = TextBox1.Text;
            }

            // バックアップ先の検証
            string baseTargetRaw = TextBox2.Text.Trim();
            // The target is trimmed first, so a box holding only spaces counts as empty.
            if (string.IsNullOrEmpty(baseTargetRaw))
            {
                MessageBox.Show("バックアップ先が指定されていません！\r\n\r\nバックアップ先を指定してください！", "指定違反",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }

            // GetPathRoot("E:\Backup") gives "E:\"; a relative entry such as "Backup" gives an
            // empty root and is rejected here.
            string drive = Path.GetPathRoot(baseTargetRaw);
            if (string.IsNullOrEmpty(drive))
            {
                MessageBox.Show("バックアップ先の指定が正しくありません！\r\n\r\n有効なバックアップ先を指定してください！", "指定違反",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }

            // The comparison ignores case, so "c:\data" is rejected as well.
            if (string.Equals(drive, @"C:\", StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("バックアップ先に Cドライブ、またはその配下を設定することはできません！", "指定違反",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }

            // Testing the root directory detects a drive letter that is not currently present.
            if (!Directory.Exists(drive))
            {
                MessageBox.Show("バックアップ先のドライブが見つかりません！\r\n\r\n外付けSSD／HDDが接続されていることをご確認ください。\r\n\r\nバックアップ先：" + baseTargetRaw,
                    "バックアップ先を確認してください",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }

            // Example: "E:\" trims to "E:", which equals the trimmed root, so topDir becomes
            // "E:\BackupRobo". "E:\Backup\" trims to "E:\Backup", and that folder itself becomes
            // topDir.
            string baseTarget = baseTargetRaw.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string driveTrimmed = drive.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // ドライブ直下が指定された場合は、安全のため自動で BackupRobo フォルダーを作成して使用する
            string topDir;
            if (string.Equals(baseTarget, driveTrimmed, StringComparison.OrdinalIgnoreCase))
            {
                topDir = Path.Combine(drive, "BackupRobo");
            }
            else
            {
                topDir = baseTarget;
            }

            // Both the Daily and Weekly folders are created whatever mode is chosen; the mode only
            // decides which one is saved as the target.
            string dailyDir = Path.Combine(topDir, "Daily");
            string weeklyDir = Path.Combine(topDir, "Weekly");
            string logDir = Path.Combine(topDir, "Logs");

            // 保存先フォルダー、Daily/Weekly/Logs フォルダーを作成する
            try
            {
                // Each folder is created only if missing, so saving again over an existing layout
                // does nothing here.
                if (!Directory.Exists(topDir))
                {
                    Directory.CreateDirectory(topDir);
                }

                if (!Directory.Exists(dailyDir))
                {
                    Directory.CreateDirectory(dailyDir);
                }

                if (!Directory.Exists(weeklyDir))
                {
                    Directory.CreateDirectory(weeklyDir);
                }

                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // A permission failure during creation is reported and the target box is
                // highlighted; nothing has been written to the settings files yet.
                MessageBox.Show("バックアップ先へアクセスできません！\r\n\r\nアクセス権をご確認ください。", "バックアップ先を確認してください",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }
            catch (IOException ex)
            {
                // Any other I/O failure during creation, such as a drive that disappears, is
                // handled the same way.
                MessageBox.Show("バックアップ用フォルダーを作成できませんでした！\r\n\r\n外付けSSD／HDDの接続状態をご確認ください。", "バックアップ先を確認してください",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TextBox2.BackColor = Color.FromArgb(255, 255, 128);
                TextBox2.Focus();
                return;
            }

            // Every TextBox on the first tab except TextBox5 (the log-days box) must hold an
            // existing directory. Each one is coloured white or yellow, and i counts the failures.
            // A blank source box counts as a failure because Directory.Exists("") is false.
            int i = 0;
            foreach (Control ct in TabPage1.Controls)
            {
                if (ct.GetType() == typeof(TextBox) & string.Equals(ct.Name, TextBox5.Name, StringComparison.Ordinal) == false)
                {
                    if (Directory.Exists(ct.Text))
                    {
                        ct.BackColor = Color.FromArgb(255, 255, 255);
                    }
                    else
                    {
                        ct.BackColor = Color.FromArgb(255, 255, 128);
                        i = checked(i + 1);
                    }
                }
            }

            // Any failing box disables Save until something re-enables it.
            if (i > 0)
            {
                MessageBox.Show("フォルダへのパスが有効ではありません！\r\n\r\n有効なパスを指定してください！", "指定違反",
                    MessageBoxButtons.OK);
                Button4.Enabled = false;
                return;
            }

            // This is an exact ordinal comparison of the untrimmed texts.
            if (string.Equals(TextBox1.Text, TextBox2.Text, StringComparison.Ordinal) == true)
            {
                MessageBox.Show("バックアップ元とバックアップ先のフォルダの指定が同じです！\r\n\r\n正しいフォルダ指定を行ってください！", "指定違反", MessageBoxButtons.OK);
                Button4.Enabled = false;
                return;
            }

            string buDir = Module1.dirSet + @"\budir.xml";
            string exDir = Module1.dirSet + @"\exdir.xml";
            string exFile = Module1.dirSet + @"\exfile.xml";
            var st = new Class1.clsSettingSave();
            int buFldr = checked(ListBox1.Items.Count - 1);
            int buFile = checked(ListBox2.Items.Count - 1);
            // buFldr + 1 equals the item count. An empty list yields a zero-length array,
            // the copy loop below does not run, and an empty array is serialized.
            Class1.clsSettingSave[] exDirEntries = new Class1.clsSettingSave[checked(buFldr + 1)];
            Class1.clsSettingSave[] exFileEntries = new Class1.clsSettingSave[checked(buFile + 1)];
            // buTarget receives the Daily or Weekly subfolder, not the folder the user typed; this
            // is why Load strips that leaf again.
            st.buSource = buSource;
            st.buLog = logDir;
            if (rdoGeneration1.Checked)
            {
                st.buType = 1;
                st.buTarget = dailyDir;
            }
            else
            {
                st.buType = 7;
                st.buTarget = weeklyDir;
            }

            // Non-numeric text falls back to 7. Any integer that parses, including 0 or a negative
            // number, is stored as it is. Example: "abc" gives 7, "30" gives 30.
            int logKeepDays = 0;
            if (!int.TryParse(TextBox5.Text, out logKeepDays))
            {
                logKeepDays = 7;
            }

            st.buLogDel = logKeepDays;
            // The wildcard text is stored exactly as typed, semicolons included.
            st.exWild = TextBox4.Text;
            int j = 0;
            XmlSerializer ser;
            XmlSerializer ser2;
            StreamWriter sw;
            StreamWriter sw2;
            StreamWriter sw3;
            string autoBuPath;
            XmlSerializer serAuto;
            Class1.clsSettingSave2 stAuto;
            // Walks indices 0 through buFldr inclusive. Each folder becomes its own clsSettingSave
            // with only exDir set.
            while (true)
            {
                if (j > buFldr)
                {
                    break;
                }

                exDirEntries[j] = new Class1.clsSettingSave();
                exDirEntries[j].exDir = ListBox1.Items[j].ToString();
                j = checked(j + 1);
            }

            int l = 0;
            // The same copy is made for files, setting only exFiles.
            while (true)
            {
                if (l > buFile)
                {
                    break;
                }

                exFileEntries[l] = new Class1.clsSettingSave();
                exFileEntries[l].exFiles = ListBox2.Items[l].ToString();
                l = checked(l + 1);
            }

            // One serializer handles the single settings object and the other handles both
            // exclusion arrays. Each writer overwrites its file and uses UTF-8 without a
            // byte-order mark.
            ser = new XmlSerializer(typeof(Class1.clsSettingSave));
            ser2 = new XmlSerializer(typeof(Class1.clsSettingSave[]));
            sw = new StreamWriter(buDir, false, new UTF8Encoding(false));
            sw2 = new StreamWriter(exDir, false, new UTF8Encoding(false));
            sw3 = new StreamWriter(exFile, false, new UTF8Encoding(false));
            ser.Serialize(sw, st);
            ser2.Serialize(sw2, exDirEntries);
            ser2.Serialize(sw3, exFileEntries);
            sw.Close();
            sw2.Close();
            sw3.Close();
            autoBuPath = Module1.dirSet + @"\auto_bu.xml";
            stAuto = new Class1.clsSettingSave2();
            // On first setup automatic backup is forced on. Otherwise it mirrors Form1's
            // startup/shutdown radio button.
            bool pbauto;
            if (isFirstSetup)
            {
                pbauto = true;
            }
            else
            {
                pbauto = MyProject.Forms.Form1.rdoStartupShutdown.Checked;
            }

            // The same 1/0 flag goes to Module1 and to auto_bu.xml so they agree.
            Module1.pbauto_bu = (pbauto ? 1 : 0);
            stAuto.auto_bu = (pbauto ? 1 : 0);
            // The hour and minute come from Form1's combo boxes. Convert.ToInt32 turns a null
            // selection into 0.
            stAuto.daily_hour = Convert.ToInt32(MyProject.Forms.Form1.cmbHour.SelectedItem);
            stAuto.daily_minute = Convert.ToInt32(MyProject.Forms.Form1.cmbMinute.SelectedItem);
            serAuto = new XmlSerializer(typeof(Class1.clsSettingSave2));
            // The using block closes auto_bu.xml before Form1 is touched below.
            using (var autoBuWriter = new StreamWriter(autoBuPath, false, new UTF8Encoding(false)))
            {
                serAuto.Serialize(autoBuWriter, stAuto);
            }

            // The skip flag is raised only on first setup, never on later saves.
            if (isFirstSetup)
            {
                Module1.SkipAutoBackupOnce = true;
            }

            // The Form1 calls come only after all four files are written. The two radio buttons
            // are set from pbauto so exactly one of them ends up checked.
            MyProject.Forms.Form1.frmLoad_PreLoad();
            MyProject.Forms.Form1.rdoStartupShutdown.Checked = pbauto;
            MyProject.Forms.Form1.rdoDailyBackup.Checked = !pbauto;
            MyProject.Forms.Form1.UpdateBackupInfo();
            // Close raises FormClosing. The settings files now exist, so that handler re-enables
            // Form1's menu instead of prompting.
            Close();
            Dispose();
        }

        /// <summary>
        /// Uses the same three-file test as closing. An incomplete setup only shows a message and
        /// keeps the form open, whereas closing offers to quit.
        /// </summary>
        private void Button5_Click(object sender, EventArgs e)
        {
            if (!File.Exists(Module1.fn_budir) | !File.Exists(Module1.dirSet + @"\exdir.xml") | !File.Exists(Module1.dirSet + @"\exfile.xml"))
            {
                MessageBox.Show("バックアップ設定が完了していません！\r\n\r\nこの画面の各種設定を完了させてください！");
                TextBox1.Focus();
            }
            else
            {
                Close();
                MyProject.Forms.Form1.MenuStrip1.Enabled = true;
            }
        }

        /// <summary>
        /// Accepts file-drop data as a copy; the drop handler then filters what it keeps.
        /// </summary>
        private void ListBox1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Every dropped path that is an existing directory is added; files are skipped. A path
        /// already listed (ignoring case) is not added twice.
        /// </summary>
        private void ListBox1_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
            for (int i = 0; i < fileList.Length; i = checked(i + 1))
            {
                string path = fileList[i];
                if (Directory.Exists(path))
                {
                    bool exists = false;
                    // 既に同じ「除外するフォルダ」が登録済みかどうかを判定
                    foreach (object item in ListBox1.Items)
                    {
                        if (string.Equals(item.ToString(), path, StringComparison.OrdinalIgnoreCase))
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        ListBox1.Items.Add(path);
                    }
                }
            }

            // Unlike the other list edits, a folder drop enables Save only when both folder boxes
            // name existing directories.
            UpdateSaveButton();
        }

        /// <summary>
        /// Dropped data is offered every effect rather than only copy.
        /// </summary>
        private void ListBox2_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Existing files are added and directories are skipped. The duplicate check is ordinal, so
        /// it is case-sensitive, and i is reset after each dropped file.
        /// </summary>
        private void ListBox2_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            int i = 0;
            // wk2 is the last index; it is -1 for an empty array, and then the loop never runs.
            int wk2 = fileList.Length - 1;
            int j = 0;
            while (true)
            {
                if (j > wk2)
                {
                    break;
                }

                if (File.Exists(fileList[j]))
                {
                    int aa = checked(ListBox2.Items.Count - 1);
                    int x = 0;
                    while (true)
                    {
                        if (x > aa)
                        {
                            break;
                        }

                        if (string.Equals(ListBox2.Items[x].ToString(), fileList[j], StringComparison.Ordinal) == true)
                        {
                            i = checked(i + 1);
                        }

                        x = checked(x + 1);
                    }

                    if (i == 0)
                    {
                        ListBox2.Items.Add(fileList[j]);
                    }

                    i = 0;
                }

                j = checked(j + 1);
            }

            // Save is enabled even when every dropped item was skipped.
            Button4.Enabled = true;
        }

        /// <summary>
        /// The remove button is enabled on the first selection change and is not disabled again in
        /// this form.
        /// </summary>
        private void ListBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            Button7.Enabled = true;
        }

        private void ListBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            Button9.Enabled = true;
        }

        /// <summary>
        /// The folder chosen in the dialog is added unless it is already listed (exact ordinal
        /// match). Cancelling leaves the list untouched.
        /// </summary>
        private void Button6_Click(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.Description = "除外するフォルダを指定してください";
            dlg.RootFolder = Environment.SpecialFolder.Desktop;
            dlg.SelectedPath = @"C:\Users\";
            dlg.ShowNewFolderButton = false;
            int i = 0;
            // This preset value is replaced on OK, and the method returns on any other result, so
            // the preset is never added.
            string selectedFolder = dlg.SelectedPath.ToString();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                selectedFolder = dlg.SelectedPath.ToString();
            }
            else
            {
                return;
            }

            int j = checked(ListBox1.Items.Count - 1);
            int wk = 0;
            while (true)
            {
                if (wk > j)
                {
                    break;
                }

                if (string.Equals(ListBox1.Items[wk].ToString(), selectedFolder, StringComparison.Ordinal) == true)
                {
                    i = checked(i + 1);
                }

                wk = checked(wk + 1);
            }

            // A duplicate only shows a message, but Save is still enabled below.
            if (i > 0)
            {
                MessageBox.Show("既に登録済です！");
            }
            else
            {
                ListBox1.Items.Add(selectedFolder);
            }

            Button4.Enabled = true;
        }

        /// <summary>
        /// Opens in the current backup source if that folder exists, otherwise on the desktop.
        /// Several files can be chosen at once.
        /// </summary>
        private void Button8_Click(object sender, EventArgs e)
        {
            using var op = new OpenFileDialog();
            op.Title = "除外するファイルを指定してください";
            if (Module1.pbBuSource != null && Directory.Exists(Module1.pbBuSource))
            {
                op.InitialDirectory = Module1.pbBuSource;
            }
            else
            {
                op.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            op.Multiselect = true;
            int i = 0;
            if (op.ShowDialog(this) == DialogResult.OK)
            {
                string[] op2Files = op.FileNames; //複数選択されたファイルパス
                // Each chosen path is compared with every listed item and added as a full path
                // when there is no exact ordinal match. i is reset for the next file.
                for (int j = 0; j < op2Files.Length; j = checked(j + 1))
                {
                    string filePath = op2Files[j];
                    int wk2 = checked(ListBox2.Items.Count - 1);
                    int wk = 0;
                    while (true)
                    {
                        if (wk > wk2)
                        {
                            break;
                        }

                        if (string.Equals(ListBox2.Items[wk].ToString(), filePath, StringComparison.Ordinal) == true)
                        {
                            i = checked(i + 1);
                        }

                        wk = checked(wk + 1);
                    }

                    if (i == 0)
                    {
                        ListBox2.Items.Add(filePath); // 絶対パスで登録
                    }

                    i = 0;
                }

                Button4.Enabled = true;
            }
        }

        /// <summary>
        /// Removes the currently selected folder and marks the settings as changed.
        /// </summary>
        private void Button7_Click(object sender, EventArgs e)
        {
            ListBox1.Items.Remove(ListBox1.SelectedItem);
            Button4.Enabled = true;
        }

        /// <summary>
        /// Removes the currently selected file entry and marks the settings as changed.
        /// </summary>
        private void Button9_Click(object sender, EventArgs e)
        {
            ListBox2.Items.Remove(ListBox2.SelectedItem);
            Button4.Enabled = true;
        }

        /// <summary>
        /// Runs only when focus leaves the source box, yet it inspects both the source and target
        /// texts.
        /// </summary>
        private void TextBox1_Leave(object sender, EventArgs e)
        {
            ArrayList ary3 = new();
            ary3.Add(TextBox1.Text);
            ary3.Add(TextBox2.Text);
            Button4.Enabled = true;
            // Save is enabled unless either the source or the target is blank after trimming.
            // This handler does not check that the folders exist.
            foreach (object field in ary3)
            {
                if (string.Equals(Strings.Trim(Convert.ToString(field)), "", StringComparison.Ordinal) == true)
                {
                    Button4.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Any edit to the wildcard patterns enables Save, including an edit that clears the box.
        /// </summary>
        private void TextBox4_TextChanged(object sender, EventArgs e)
        {
            Button4.Enabled = true;
        }

        /// <summary>
        /// Empty text fails Directory.Exists, so a blank source or target keeps Save disabled.
        /// </summary>
        private void UpdateSaveButton()
        {
            Button4.Enabled = Directory.Exists(TextBox1.Text) && Directory.Exists(TextBox2.Text);
        }

        /// <summary>
        /// Runs on every keystroke, so the Save state follows the current text until another
        /// handler overrides it.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            UpdateSaveButton();
        }

        private void TextBox2_TextChanged(object sender, EventArgs e)
        {
            UpdateSaveButton();
        }

        /// <summary>
        /// This is the only handler for the pair. Because the two radio buttons flip together, it
        /// fires on either change and updates both labels. It is wired before InitializeComponent
        /// checks rdoGeneration1, so the Daily label is shown from construction.
        /// </summary>
        private void rdoGeneration1_CheckedChanged(object sender, EventArgs e)
        {
            lblDaily.Visible = rdoGeneration1.Checked;
            lblWeekly.Visible = rdoGeneration7.Checked;
        }
    }
}
