using System;
using System.IO;
using Xunit;

namespace MyBackupRobo.Tests
{
    public class LicenseAndUpdateTests : ProgramTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own source and target
        /// under its own Dir.
        /// </summary>
        private readonly string source;
        private readonly string target;

        public LicenseAndUpdateTests()
        {
            source = MakeDir("src");
            target = MakeDir("backup");
        }

        [Fact]
        public void TheLicenceServerRefusalIsShownAndNoLicenceIsSaved()
        {
            using (var ui = Ui.Start())
            {
                Ui.Click<frmAgreement>(f => f.cmdAgree);
                // cmdLicense leads to the licence window instead of the trial, so neither file may
                // exist afterwards.
                Ui.Click<frmTrialStart>(f => f.cmdLicense);
                var license = Ui.Wait<frmLicense>();

                Ui.Do(license, () => license.cmdOK.PerformClick());
                // Only the first line of the message is compared, splitting on CR or LF.
                Assert.Equal("ライセンスキーが入力されていません。", Ui.Answer().Split('\r', '\n')[0]);

                Ui.Do(license, () =>
                {
                    license.txtKey.Text = "ABCD-EFGH-IJKL";
                    license.txtMail.Text = "user@example.com";
                    license.cmdOK.PerformClick();
                });
                Assert.Equal("ライセンスキーを確認できませんでした。入力内容をご確認ください。", Ui.Answer());
                // After the refusal the licence window is still visible, so the entry can be
                // corrected or cancelled.
                Assert.True(Ui.Get(license, () => license.Visible));

                Ui.Do(license, () => license.cmdCancel.PerformClick());
                Ui.Gone<frmLicense>();
            }

            Assert.False(BRLicense.Exists());
            Assert.False(BRTrial.Exists());
        }

        [Fact]
        public void ANewerVersionIsDownloadedCheckedAndItsInstallerStartedThenTheProgramCloses()
        {
            FirstStart(source, target).Dispose();
            // Before each test version.txt holds the running version, so writing 2.0.1 makes this
            // start offer an update.
            File.WriteAllText(Path.Combine(Www, "version.txt"), "2.0.1");

            using (var ui = Ui.Start())
            {
                // The wait ends only once lblLatest shows the served 2.0.1, while lblCurrent
                // carries the running 2.0.0.
                var update = Ui.Wait<frmUpdate>(f => f.lblLatest.Text.EndsWith("2.0.1"));
                Assert.Equal("現在のバージョン：2.0.0", Ui.Get(update, () => update.lblCurrent.Text));
                Ui.Do(update, () => update.cmdUpdate.PerformClick());

                // Ended waits up to 30 seconds for the UI thread to finish, meaning the program
                // closed itself after starting the installer.
                Assert.True(ui.Ended());
            }

            string ran = Path.Combine(Home, "InstallerStandIn", "ran.log");
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!File.Exists(ran) && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(200);
            }
            Assert.True(File.Exists(ran));
        }

        [Fact]
        public void AnUnsignedInstallerIsRefusedAndDeleted()
        {
            FirstStart(source, target).Dispose();
            File.WriteAllText(Path.Combine(Www, "version.txt"), "2.0.1");
            // Overwriting the served installer with the unsigned copy makes the download fail the
            // signature check.
            File.Copy(Path.Combine(Www, "BackupRoboSetup-unsigned.exe"), Path.Combine(Www, "BackupRoboSetup.exe"), true);

            using (var ui = Ui.Start())
            {
                Ui.Click<frmUpdate>(f => f.cmdUpdate);

                Assert.StartsWith("インストーラーの電子署名を確認できませんでした。", Ui.Answer());
                Ui.Gone<frmUpdate>();
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "BackupRoboSetup.exe")));
                // Ended(2) waits only two seconds here, because the program is expected to keep
                // running after the refusal.
                Assert.False(ui.Ended(2));
            }
            Assert.False(File.Exists(Path.Combine(Home, "InstallerStandIn", "ran.log")));
        }

        [Fact]
        public void TheHelpMenuOpensTheHomeAndSupportPagesInTheBrowser()
        {
            using (var ui = FirstStart(source, target))
            {
                var f1 = ui.WaitMain();
                Ui.Do(f1, () => f1.BackupRoboホームページToolStripMenuItem.PerformClick());
                Ui.Do(f1, () => f1.サポートページToolStripMenuItem.PerformClick());

                string opened = Path.Combine(Home, "BrowserStandIn", "opened.log");
                // Until polls on the main window's thread until both links are logged, and they
                // are expected in click order.
                Ui.Until(f1, () => File.Exists(opened) && File.ReadAllLines(opened).Length == 2);
                Assert.Equal(new[] { Module1.WEB_HOME, Module1.WEB_SUPPORT }, File.ReadAllLines(opened));
            }
        }

        [Fact]
        public void TheTrialNoticeAppearsInTheLastDaysOnTheMainAndResultWindows()
        {
            MakeFile("src/docs/a.txt");
            FirstStart(source, target).Dispose();
            // With the start moved 12 days back, the expected end date is two days after today's
            // UTC date, formatted as month and day.
            TrialStartedDaysAgo(12);
            string notice = "無料試用期間は" + DateTime.UtcNow.Date.AddDays(2).ToString("M月d日") + "までです。";

            using (var ui = Ui.Start())
            {
                Ui.Click<Form9>(f => f.Button2);
                var f1 = ui.WaitMain();
                Assert.True(Ui.Get(f1, () => f1.lblTrialRemaining.Visible));
                Assert.Equal(notice, Ui.Get(f1, () => f1.lblTrialRemaining.Text));

                // The result window is opened directly on the main window's thread, without
                // running a backup, to check that it shows the same notice.
                Ui.Do(f1, () => new frmBackupResult().Show(f1));
                var result = Ui.Wait<frmBackupResult>();
                // A hidden label reads as an empty string, so the comparison fails instead of
                // passing on invisible text.
                Assert.Equal(notice, Ui.Get(result, () => result.lblTrialRemaining.Visible ? result.lblTrialRemaining.Text : ""));
            }
        }
    }
}
