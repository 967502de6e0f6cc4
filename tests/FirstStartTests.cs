/*
 * Drives the program through its first start on a UI thread run by Ui: the agreement, the trial
 * start, then the settings window Form3, and finally checks what the main window Form1 shows. Each
 * test gets a fresh profile from ProgramTest, so the agreement and trial windows appear because no
 * trial file exists yet. The second test saves settings in one start, disposes it, then starts
 * again, and Form9 comes first. The third shows that an empty target only raises a warning and
 * that no settings file is written until a target is given.
 */
using System.IO;
using Xunit;

namespace MyBackupRobo.Tests
{
    public class FirstStartTests : ProgramTest
    {
        [Fact]
        public void FirstStartGoesThroughAgreementAndTrialIntoSettingsAndShowsThemInTheMainWindow()
        {
            string source = MakeDir("src");
            string target = MakeDir("backup");

            using (var ui = Ui.Start())
            {
                Ui.Click<frmAgreement>(f => f.cmdAgree);
                Ui.Click<frmTrialStart>(f => f.cmdTrial);
                // Form3 is visible only after the trial choice was handled, so the trial file is
                // checked at this point.
                var f3 = Ui.Wait<Form3>();
                Assert.True(BRTrial.Exists());
                // Ui.Do queues the edits and the click on the form's own thread without waiting,
                // since Button4 may open a modal box.
                Ui.Do(f3, () =>
                {
                    f3.TextBox1.Text = source;
                    f3.TextBox2.Text = target;
                    f3.Button4.PerformClick();
                });
                var f1 = ui.WaitMain();

                Assert.Equal(source, Ui.Get(f1, () => f1.lblBackupSource.Text));
                // The label shows the chosen folder plus a subfolder: Daily here with the default
                // setting, and Weekly in the next test with rdoGeneration7.
                Assert.Equal(Path.Combine(target, "Daily"), Ui.Get(f1, () => f1.lblBackupTarget.Text));
                Assert.StartsWith("空き容量", Ui.Get(f1, () => f1.lblFreeSpace.Text));
                Assert.True(Ui.Get(f1, () => f1.rdoStartupShutdown.Checked));
            }
        }

        [Fact]
        public void SavedSettingsAreReadBackIntoTheMainWindowOnTheNextStart()
        {
            string source = MakeDir("src");
            string target = MakeDir("backup");
            MakeFile("src/docs/a.txt");
            // rdoGeneration7 is set in the same queued block before Button4, so it is saved with
            // the folders. Dispose then closes this start the way a duplicate start would, saving
            // nothing more.
            FirstStart(source, target, f3 => f3.rdoGeneration7.Checked = true).Dispose();

            using (var ui = Ui.Start())
            {
                // With settings already saved, Form9 appears first, and Button2 leads on to the
                // main window.
                Ui.Click<Form9>(f => f.Button2);
                var f1 = ui.WaitMain();

                Assert.Equal(source, Ui.Get(f1, () => f1.lblBackupSource.Text));
                Assert.Equal(Path.Combine(target, "Weekly"), Ui.Get(f1, () => f1.lblBackupTarget.Text));
                Assert.Equal(7, Module1.buType);
                Assert.True(Ui.Get(f1, () => f1.rdoStartupShutdown.Checked));
                Assert.True(Ui.Get(f1, () => f1.pnlDriveUsed.Width) > 0);
            }
        }

        [Fact]
        public void AnEmptyTargetShowsItsWarningAndSavesNothing()
        {
            string source = MakeDir("src");

            using (var ui = Ui.Start())
            {
                Ui.Click<frmAgreement>(f => f.cmdAgree);
                Ui.Click<frmTrialStart>(f => f.cmdTrial);
                var f3 = Ui.Wait<Form3>();
                Ui.Do(f3, () =>
                {
                    f3.TextBox1.Text = source;
                    // TextBox4 is filled while TextBox2 stays empty, so the warning concerns only
                    // the missing target.
                    f3.TextBox4.Text = "*.bak";
                    f3.Button4.PerformClick();
                });

                // Answer waits for the message box, clicks OK and returns its text.
                Assert.StartsWith("バックアップ先が指定されていません", Ui.Answer());
                Assert.False(File.Exists(Module1.fn_budir));

                // Form3 stays open after the warning, so the same window is filled again and
                // saved.
                Ui.Do(f3, () =>
                {
                    f3.TextBox2.Text = MakeDir("backup");
                    f3.Button4.PerformClick();
                });
                ui.WaitMain();
                Assert.True(File.Exists(Module1.fn_budir));
            }
        }
    }
}
