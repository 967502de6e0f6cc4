/*
 * Drives the program end to end through its own windows on a fresh source tree, then checks what
 * each kind of run leaves behind: the mirrored Daily or Weekly folder, the result dialog and its
 * log view, the Logs folder and the shutdown record under Home. Most tests start with FirstStart
 * and press a run button on the main window. They then confirm Form9 with its Button1 and wait on
 * window state through Ui before asserting. BackUp and Done wrap that sequence for tests that only
 * need a finished backup, and Daily maps a source-relative path to where its copy should land.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyBackupRobo.Tests
{
    public class BackupTests : ProgramTest
    {
        private readonly string source;
        private readonly string target;

        /// <summary>
        /// Every test gets src with a.txt at the top and b.txt two folders down, so a correct
        /// mirror must recreate nested folders.
        /// </summary>
        public BackupTests()
        {
            source = MakeDir("src");
            target = MakeDir("backup");
            MakeFile("src/a.txt");
            MakeFile("src/docs/sub/b.txt");
        }

        private string Daily(string relative)
        {
            // For example, Daily("docs/sub/b.txt") gives <target>/Daily/docs/sub/b.txt.
            return Path.Combine(target, "Daily", relative);
        }

        private string ShutdownLog
        {
            // The shutdown tests take the existence of this file as proof that a shutdown was
            // requested. The startup test checks that it is absent.
            get { return Path.Combine(Home, "User32StandIn", "exitwindows.log"); }
        }

        /// <summary>Backup only, confirming the new folder list, until it is done.</summary>
        private static void BackUp(Form1 f1)
        {
            Ui.Do(f1, () => f1.Button2.PerformClick());
            Ui.Click<Form9>(f => f.Button1);
            Done(f1);
        }

        private static void Done(Form1 f1)
        {
            // All three conditions must hold together. Otherwise a test could go on while the
            // label already reads done but the worker is still busy or Module1.noClose is not yet
            // back at 0.
            Ui.Until(f1, () => f1.Label1.Text.StartsWith("完了しました") && Module1.noClose == 0 && !f1.BackgroundWorker1.IsBusy);
        }

        [Fact]
        public void BackupOnlyMirrorsTheSourceWithoutTheExclusionsAndDeletesWhatWasRemoved()
        {
            // Three kinds of exclusion are set in the first-start window: the cache folder in
            // ListBox1, secret.txt in ListBox2 and two semicolon-separated patterns in TextBox4.
            // Each is then asserted absent from Daily.
            string cache = MakeDir("src/cache");
            MakeFile("src/cache/c.txt");
            string secret = MakeFile("src/secret.txt");
            MakeFile("src/docs/d.bak");
            MakeFile("src/docs/e.tmp");
            using (var ui = FirstStart(source, target, f3 =>
            {
                f3.ListBox1.Items.Add(cache);
                f3.ListBox2.Items.Add(secret);
                f3.TextBox4.Text = "*.tmp;*.bak";
            }))
            {
                var f1 = ui.WaitMain();
                BackUp(f1);

                Assert.Equal(100, Ui.Get(f1, () => f1.ProgressBar1.Value));
                Assert.StartsWith("完了しました", Ui.Get(f1, () => f1.Label1.Text));
                Assert.True(File.Exists(Daily("a.txt")));
                Assert.True(File.Exists(Daily("docs/sub/b.txt")));
                Assert.False(Directory.Exists(Daily("cache")));
                Assert.False(File.Exists(Daily("secret.txt")));
                Assert.False(File.Exists(Daily("docs/d.bak")));
                Assert.False(File.Exists(Daily("docs/e.tmp")));
                Assert.False(Ui.Get(f1, () => Application.OpenForms.OfType<Form5>().Any()));

                // Deleting a.txt from the source and running again checks that its copy is also
                // removed from Daily while b.txt stays, so the run mirrors rather than only adds.
                File.Delete(Path.Combine(source, "a.txt"));
                // The label is cleared first so that Done cannot match the 完了しました text left by the
                // first run.
                Ui.Do(f1, () => f1.Label1.Text = "");
                Ui.Do(f1, () => f1.バックアップのみToolStripMenuItem.PerformClick());
                Done(f1);
                Assert.False(File.Exists(Daily("a.txt")));
                Assert.True(File.Exists(Daily("docs/sub/b.txt")));
            }
        }

        [Fact]
        public void WeeklySettingBacksUpIntoTheWeekdayFolder()
        {
            // rdoGeneration7 sends the run to Weekly/<weekday>, named by the en-US three-letter
            // day, e.g. a Monday run writes Weekly/Mon/a.txt.
            using (var ui = FirstStart(source, target, f3 => f3.rdoGeneration7.Checked = true))
            {
                BackUp(ui.WaitMain());

                Assert.True(File.Exists(Path.Combine(target, "Weekly", DateTime.Today.ToString("ddd", new System.Globalization.CultureInfo("en-US")), "a.txt")));
            }
        }

        [Fact]
        public void AnUnreadableFileGivesTheFailedResultAndItsLogButtonShowsOnlyTheFailure()
        {
            string locked = MakeFile("src/locked.txt");
            using (var ui = FirstStart(source, target))
            {
                // chmod 000 makes only locked.txt unreadable, so the run is reported as failed
                // while a.txt is still copied.
                Process.Start("chmod", "000 \"" + locked + "\"").WaitForExit();
                var f1 = ui.WaitMain();
                Ui.Do(f1, () => f1.Button2.PerformClick());
                Ui.Click<Form9>(f => f.Button1);
                var result = Ui.Wait<frmBackupResult>();

                Assert.Equal("バックアップに失敗しました。", Ui.Get(result, () => result.lblResultTitle.Text));
                Assert.True(File.Exists(Daily("a.txt")));
                Ui.Do(result, () => result.btnOpenLog.PerformClick());
                // Form4 fills its text after it opens, so the wait is for non-empty text. Opened
                // from the result dialog, it holds only ERROR lines, one of them ending in
                // locked.txt.
                var history = Ui.Wait<Form4>(f => f.TextBox1.Text != "");
                string[] shown = Ui.Get(history, () => history.TextBox1.Lines);
                Assert.All(shown, line => Assert.Contains("ERROR", line));
                Assert.Contains(shown, line => line.EndsWith("locked.txt"));
                Ui.Do(history, () => history.Close());
                Ui.Gone<Form4>();
                Ui.Do(result, () => result.btnOK.PerformClick());
                Ui.Gone<frmBackupResult>();
            }
        }

        [Fact]
        public void ManyUnreadableFilesStillEndInTheFailedResult()
        {
            // Their retry messages outgrow the counted lines by more than a pipe holds.
            string[] locked = Enumerable.Range(1, 12).Select(i => MakeFile("src/locked" + i + ".txt")).ToArray();
            using (var ui = FirstStart(source, target))
            {
                // One chmod call covers all twelve files, each path in its own quotes.
                Process.Start("chmod", "000 \"" + string.Join("\" \"", locked) + "\"").WaitForExit();
                var f1 = ui.WaitMain();
                Ui.Do(f1, () => f1.Button2.PerformClick());
                Ui.Click<Form9>(f => f.Button1);
                var result = Ui.Wait<frmBackupResult>();

                Assert.Equal("バックアップに失敗しました。", Ui.Get(result, () => result.lblResultTitle.Text));
                Ui.Do(result, () => result.btnOK.PerformClick());
                Ui.Gone<frmBackupResult>();
            }
        }

        [Fact]
        public void AFileWhereTheBackupHasAFolderGivesThePartialResult()
        {
            // src/report is a file, but Daily/report is made a folder after the first start, so
            // that one item cannot be copied. The result title still says completed, while the
            // visible log button marks the partial outcome.
            MakeFile("src/report");
            using (var ui = FirstStart(source, target))
            {
                Directory.CreateDirectory(Daily("report"));
                var f1 = ui.WaitMain();
                Ui.Do(f1, () => f1.Button2.PerformClick());
                Ui.Click<Form9>(f => f.Button1);
                var result = Ui.Wait<frmBackupResult>();

                Assert.Equal("バックアップは完了しました。", Ui.Get(result, () => result.lblResultTitle.Text));
                Assert.True(Ui.Get(result, () => result.btnOpenLog.Visible));
                Ui.Do(result, () => result.btnOK.PerformClick());
                Ui.Gone<frmBackupResult>();
            }
        }

        [Fact]
        public void BackupAndShutDownRecordsTheShutdownAfterTheCountdown()
        {
            using (var ui = FirstStart(source, target))
            {
                var f1 = ui.WaitMain();
                // cmd_bu backs up and then counts down; the label containing 秒後にシャットダウンに移行します
                // shows that the countdown has begun.
                Ui.Do(f1, () => f1.cmd_bu.PerformClick());
                Ui.Click<Form9>(f => f.Button1);
                Ui.Until(f1, () => f1.Label1.Text.Contains("秒後にシャットダウンに移行します"));
                Assert.True(File.Exists(Daily("a.txt")));
                // Module1.shutdownCount is static and is set straight from the test. The test then
                // waits for the shutdown log and checks its flags=12 entry.
                Module1.shutdownCount = 178;

                Ui.Until(f1, () => File.Exists(ShutdownLog));
                Assert.Contains("flags=12", File.ReadAllText(ShutdownLog));
                // Module1.noClose is static and is put back to 0 here after the shutdown run.
                Module1.noClose = 0;
            }
        }

        [Fact]
        public void StartupBackupRunsAtTheNextStartAndF12CancelsTheShutdown()
        {
            // The first start alone copies nothing. The backup comes from the second start once
            // Form9 is confirmed, and the test waits for Module1.fStart before checking a.txt.
            FirstStart(source, target).Dispose();
            Assert.False(File.Exists(Daily("a.txt")));

            using (var ui = Ui.Start())
            {
                Ui.Click<Form9>(f => f.Button1);
                var f1 = Ui.Wait<Form1>();
                Ui.Until(f1, () => Module1.fStart);
                Assert.True(File.Exists(Daily("a.txt")));

                // OnKeyDown is protected on Form, so it is called by reflection with NonPublic and
                // Instance. Passing an F12 KeyEventArgs raises the form's KeyDown handling as a
                // real key press would.
                Ui.Do(f1, () => typeof(Form).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(f1, new object[] { new KeyEventArgs(Keys.F12) }));
                Ui.Until(f1, () => !Module1.fStart && Module1.noClose == 0);
                Module1.shutdownCount = 178;
                // After this pause no shutdown log may exist and the label must read exactly
                // 完了しました。, showing that the cancelled countdown did not go on.
                System.Threading.Thread.Sleep(2500);

                Assert.False(File.Exists(ShutdownLog));
                Assert.Equal("完了しました。", Ui.Get(f1, () => f1.Label1.Text));
            }
        }

        [Fact]
        public void ShutDownNowRecordsTheShutdownAndCloses()
        {
            using (var ui = FirstStart(source, target))
            {
                var f1 = ui.WaitMain();
                // cmd_shuttdown needs no confirmation: the program ends, and the log gets the same
                // flags=12 entry as after a backup.
                Ui.Do(f1, () => f1.cmd_shuttdown.PerformClick());

                Assert.True(ui.Ended());
                Assert.Contains("flags=12", File.ReadAllText(ShutdownLog));
            }
        }

        [Fact]
        public void StopEndsTheRunningRobocopy()
        {
            string locked = MakeFile("src/locked.txt");
            using (var ui = FirstStart(source, target))
            {
                Process.Start("chmod", "000 \"" + locked + "\"").WaitForExit();
                // The variable is set in this process before the backup starts, so the Robocopy
                // child started afterwards inherits it.
                Environment.SetEnvironmentVariable("ROBOCOPY_STANDIN_WAIT_SECONDS", "30");
                var f1 = ui.WaitMain();
                Ui.Do(f1, () => f1.Button2.PerformClick());
                Ui.Click<Form9>(f => f.Button1);
                // Stop is pressed only once a Robocopy process exists and Form5 is open, so it
                // hits a copy that is still running. After that, no Robocopy may remain and the
                // label must read 中止しました！.
                Ui.Until(f1, () => f1.BackgroundWorker1.IsBusy && Process.GetProcessesByName("Robocopy").Length > 0);
                Ui.Wait<Form5>();

                Ui.Do(f1, () => f1.Button1.PerformClick());
                Ui.Until(f1, () => !f1.BackgroundWorker1.IsBusy, 10);

                Assert.Empty(Process.GetProcessesByName("Robocopy"));
                Assert.Equal("中止しました！", Ui.Get(f1, () => f1.Label1.Text));
            }
        }

        [Fact]
        public void HistoryListsTheLogsNewestFirstAndShowsTheChosenOne()
        {
            using (var ui = FirstStart(source, target))
            {
                string logs = Path.Combine(target, "Logs");
                // The seeded log is older than today's by both name and write time, so the
                // expected newest-first order holds whichever one the list sorts by.
                File.WriteAllText(Path.Combine(logs, "2000-01-01.log"), "old");
                File.SetLastWriteTime(Path.Combine(logs, "2000-01-01.log"), DateTime.Now.AddDays(-3));
                var f1 = ui.WaitMain();
                BackUp(f1);
                Ui.Do(f1, () => f1.バックアップの履歴ToolStripMenuItem.PerformClick());
                var history = Ui.Wait<Form4>();
                // Index 0 is today's log, whose text lists the copied a.txt by its full source
                // path.
                Ui.Do(history, () => history.ListBox1.SelectedIndex = 0);
                Ui.Until(history, () => history.TextBox1.Text != "");

                Assert.Equal(new[] { DateTime.Today.ToString("yyyy-MM-dd") + ".log", "2000-01-01.log" }, Ui.Get(history, () => history.ListBox1.Items.Cast<string>().ToArray()));
                Assert.Contains(Path.Combine(source, "a.txt"), Ui.Get(history, () => history.TextBox1.Text));
                Ui.Do(history, () => history.Close());
                Ui.Gone<Form4>();
            }
        }

        [Fact]
        public void LogsOlderThanTheKeptDaysAreDeletedAfterABackup()
        {
            using (var ui = FirstStart(source, target))
            {
                string logs = Path.Combine(target, "Logs");
                // Logs aged 7 and 8 days bracket the cutoff: after a backup the 7-day log stays
                // and the 8-day one is deleted.
                foreach (int days in new[] { 7, 8 })
                {
                    string log = Path.Combine(logs, days + ".log");
                    File.WriteAllText(log, "");
                    File.SetLastWriteTime(log, DateTime.Now.AddDays(-days));
                }
                BackUp(ui.WaitMain());

                Assert.True(File.Exists(Path.Combine(logs, "7.log")));
                Assert.False(File.Exists(Path.Combine(logs, "8.log")));
            }
        }
    }
}
