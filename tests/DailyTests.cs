using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MyBackupRobo.Tests
{
    public class DailyTests : ProgramTest
    {
        private readonly string source;
        private readonly string target;

        public DailyTests()
        {
            source = MakeDir("src");
            target = MakeDir("backup");
            MakeFile("src/a.txt");
        }

        private static string Task(string name)
        {
            // Task names carry the current user, e.g. the daily task for user u is
            // <Home>/TaskSchedulerStandIn/BackupRobo_Daily_u.task.
            return Path.Combine(Home, "TaskSchedulerStandIn", name + "_" + Environment.UserName + ".task");
        }

        private static void ChooseDaily(Form1 f1, string hour, string minute)
        {
            Ui.Do(f1, () =>
            {
                f1.rdoDailyBackup.Checked = true;
                f1.cmbHour.DroppedDown = false;
                f1.cmbHour.SelectedItem = hour;
                f1.cmbMinute.SelectedItem = minute;
            });
        }

        /// <summary>Starts the program as the Task Scheduler does, with the environment of these tests.</summary>
        private static Process Run(string argument)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupRobo.exe");
            return Process.Start(new ProcessStartInfo(exe, argument) { UseShellExecute = false });
        }

        [Fact]
        public void ChoosingDailyAndClosingRegistersTheTasksAndSwitchingBackDeletesTheDailyTask()
        {
            using (var ui = FirstStart(source, target))
            {
                var f1 = ui.WaitMain();
                ChooseDaily(f1, "03", "30");
                Ui.Do(f1, () => f1.Close());
                // Closing with Daily chosen first asks for the account password. A yes/no question
                // follows, answered Yes below, and then the frmMessage confirmation before the
                // program ends.
                var pwd = Ui.Wait<frmPwd>();
                Ui.Do(pwd, () =>
                {
                    pwd.txtPwd.Text = "secret";
                    pwd.cmdOK.PerformClick();
                });
                Assert.StartsWith("毎日バックアップをスリープ中でも実行できるように", Ui.Answer("Yes"));
                Ui.Click<frmMessage>(f => f.cmdOK);
                Assert.True(ui.Ended());
            }

            DateTime start = DateTime.Today.AddHours(3.5);
            string daily = File.ReadAllText(Task("BackupRobo_Daily"));
            // The trigger starts at today's 03:30 if that is still ahead, otherwise tomorrow's.
            // For example, a test run at 10:00 expects tomorrow's date with T03:30:00.
            Assert.Contains("Trigger1.StartBoundary=" + (start > DateTime.Now ? start : start.AddDays(1)).ToString("yyyy-MM-dd'T'HH:mm:ss"), daily);
            Assert.Contains("Action1.Arguments=/daily", daily);
            // The typed password must not appear anywhere in the stored task.
            Assert.DoesNotContain("secret", daily);
            Assert.Contains("Action1.Arguments=/result", File.ReadAllText(Task("BackupRobo_Result")));
            Assert.Equal("1", File.ReadAllText(Path.Combine(Home, "PowerCfgStandIn", "rtcwake")).Trim());
            Assert.Equal(0, Module1.SetObj2(Module1.dirSet + "\\auto_bu.xml").auto_bu);

            using (var ui = Ui.Start())
            {
                var f1 = ui.WaitMain();
                Assert.True(Ui.Get(f1, () => f1.rdoDailyBackup.Checked));
                Ui.Do(f1, () =>
                {
                    f1.rdoStartupShutdown.Checked = true;
                    f1.Close();
                });
                Assert.True(ui.Ended());
            }

            Assert.False(File.Exists(Task("BackupRobo_Daily")));
        }

        [Fact]
        public void CancellingThePasswordRestoresTheLoadedScheduleAndKeepsTheWindowOpen()
        {
            using (var ui = FirstStart(source, target))
            {
                var f1 = ui.WaitMain();
                ChooseDaily(f1, "03", "30");
                Ui.Do(f1, () => f1.Close());
                Ui.Click<frmPwd>(f => f.cmdCan);
                Ui.Gone<frmPwd>();

                // Cancelling must leave the program running, with the radio button back on the
                // loaded startup/shutdown setting and no daily task written.
                Assert.False(ui.Ended(2));
                Assert.True(Ui.Get(f1, () => f1.rdoStartupShutdown.Checked));
                Assert.False(File.Exists(Task("BackupRobo_Daily")));
            }
        }

        [Fact]
        public void TheDailyRunBacksUpWithoutAWindowAndTheResultRunShowsAndDeletesTheResult()
        {
            FirstStart(source, target).Dispose();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupRobo.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(Task("BackupRobo_Result")));
            File.WriteAllText(Task("BackupRobo_Result"), "Enabled=true\nAction1.Path=" + exe + "\nAction1.Arguments=/result\nAction1.WorkingDirectory=" + AppDomain.CurrentDomain.BaseDirectory + "\n");
            string result = Path.Combine(Module1.dirSet, "daily_result.xml");

            using (var daily = Run("/daily"))
            {
                // The daily run must end on its own within 60 seconds, having shown no window.
                Assert.True(daily.WaitForExit(60000), "the daily run did not end");
            }

            Assert.True(File.Exists(Path.Combine(target, "Daily", "a.txt")));
            Assert.True(File.Exists(result));
            // xdotool waits (--sync) for a window whose title starts with "BackupRobo - ", focuses
            // it and presses space to close it.
            var shown = Process.Start("xdotool", "search --sync --name \"^BackupRobo - \" windowfocus sleep 0.5 key space");
            Assert.True(shown.WaitForExit(30000), "no result window");
            // Polls every 200 ms for up to 30 seconds until the result run has deleted
            // daily_result.xml.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (File.Exists(result) && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(200);
            }
            Assert.False(File.Exists(result));
        }

        [Fact]
        public void AnExpiredTrialDisablesTheDailyTaskEndsTheDailyRunAndOffersActivation()
        {
            FirstStart(source, target).Dispose();
            Directory.CreateDirectory(Path.GetDirectoryName(Task("BackupRobo_Daily")));
            File.WriteAllText(Task("BackupRobo_Daily"), "Enabled=true\nAction1.Arguments=/daily\n");
            // Fifteen days is one past the 14-day trial that the welcome dialog announces.
            TrialStartedDaysAgo(15);

            using (var daily = Run("/daily"))
            {
                Assert.True(daily.WaitForExit(30000));
            }
            Assert.False(File.Exists(Path.Combine(target, "Daily", "a.txt")));
            // The /daily run ends without copying and rewrites its own task as disabled.
            Assert.Contains("Enabled=false", File.ReadAllText(Task("BackupRobo_Daily")));

            using (var ui = Ui.Start())
            {
                // The next normal start opens frmTrialExpired, and choosing exit ends the program.
                Ui.Click<frmTrialExpired>(f => f.cmdExit);
                Assert.True(ui.Ended());
            }
        }
    }
}
