using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyBackupRobo.My;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyBackupRobo.Tests
{
    /// <summary>
    /// A fresh user profile for each test: its own XDG_DATA_HOME (set before Module1 reads it),
    /// Module1's globals back at their start values, and no trial or licence file.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected static readonly string Root = Path.Combine(Path.GetTempPath(), "brtests-" + Guid.NewGuid().ToString("N"));

        protected static readonly string Home = Path.Combine(Root, "home");

        protected readonly string Dir;

        /// <summary>The update server stand-in of these tests (App.config), with no newer version.</summary>
        protected static readonly string Www = Path.Combine(Path.GetTempPath(), "backuprobo-tests-www");

        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        static ProgramTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
            Directory.CreateDirectory(Www);
            Process.Start("pkill", "-f \"standin_server.py --port 18481\"").WaitForExit();
            var server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs, "servers/standin_server.py") + "\" --port 18481 --root \"" + Www + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!server.HasExited) server.Kill(); };
            Thread.Sleep(1000);
        }

        protected ProgramTest()
        {
            if (Directory.Exists(Home))
            {
                Directory.Delete(Home, true);
            }
            Environment.SetEnvironmentVariable("ROBOCOPY_STANDIN_WAIT_SECONDS", "0");
            foreach (string file in Directory.GetFiles(Path.Combine(Stubs, "bin/www"), "*.exe"))
            {
                File.Copy(file, Path.Combine(Www, Path.GetFileName(file)), true);
            }
            File.WriteAllText(Path.Combine(Www, "version.txt"), Module_Version.APP_VERSION);
            File.Delete(BRTrial.GetFilePath());
            File.Delete(Path.Combine(Path.GetDirectoryName(BRTrial.GetFilePath()), "license.dat"));
            Dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
        }

        /// <summary>Rewrites the trial file through BRTrial's own format, started that many days ago.</summary>
        protected static void TrialStartedDaysAgo(int days)
        {
            typeof(BRTrial).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[]
            {
                new BRTrialData { StartedAt = DateTime.UtcNow.AddDays(-days), LastRunAt = DateTime.UtcNow, PcId = BRMachine.GetPcId() }
            });
        }

        protected string MakeDir(string relative)
        {
            return Directory.CreateDirectory(Path.Combine(Dir, relative)).FullName;
        }

        protected string MakeFile(string relative, string text = "data")
        {
            string path = Path.Combine(Dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// First start as a new user: agreement, trial, settings saved with source and target
        /// (start-up mode, as the first setup sets it); returns with the main window ready.
        /// </summary>
        protected Ui FirstStart(string source, string target, Action<Form3> more = null)
        {
            var ui = Ui.Start();
            Ui.Click<frmAgreement>(f => f.cmdAgree);
            Ui.Click<frmTrialStart>(f => f.cmdTrial);
            var f3 = Ui.Wait<Form3>();
            Ui.Do(f3, () =>
            {
                f3.TextBox1.Text = source;
                f3.TextBox2.Text = target;
                more?.Invoke(f3);
                f3.Button4.PerformClick();
            });
            ui.WaitMain();
            return ui;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Runs the main window on its own UI thread, as the application framework does
    /// (MyProject.Forms.Form1), and answers its dialogs from the test thread.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private Thread thread;

        private Control posts;

        /// <summary>Module1's globals as a new process has them.</summary>
        private static readonly Dictionary<FieldInfo, object> Fresh = typeof(Module1).GetFields(BindingFlags.Static | BindingFlags.Public)
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

        /// <summary>Starts the program as a new process would.</summary>
        public static Ui Start()
        {
            // A start that ended inside Form1_Load never released its instance mutex; a new
            // process would not see it.
            Module1.appMutex?.Dispose();
            foreach (var field in Fresh)
            {
                field.Key.SetValue(null, field.Value);
            }
            var ui = new Ui();
            ui.thread = new Thread(() =>
            {
                // Mono posts every await continuation to one control, made on the first UI thread
                // of the process; each start here has its own UI thread, so it gets its own.
                ui.posts = new Control();
                ui.posts.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ui.posts);
                MyApplication.Main(new string[0]);
            });
            ui.thread.SetApartmentState(ApartmentState.STA);
            ui.thread.IsBackground = true;
            ui.thread.Start();
            return ui;
        }

        /// <summary>Waits until the main window is shown and its start-up work is done.</summary>
        public Form1 WaitMain()
        {
            FieldInfo initializing = typeof(Form1).GetField("initializing", BindingFlags.NonPublic | BindingFlags.Instance);
            return Wait<Form1>(f => !(bool)initializing.GetValue(f) && OpenForms().Length == 1);
        }

        /// <summary>True when the UI thread ended (the program closed itself).</summary>
        public bool Ended(int seconds = 30)
        {
            return thread.Join(TimeSpan.FromSeconds(seconds));
        }

        /// <summary>Closes what is still open, dialogs first, then the main window, as a duplicate start closes it (nothing saved).</summary>
        public void Dispose()
        {
            Module1.IsDuplicate = true;
            Thread.Sleep(500);
            foreach (Form form in Enumerable.Reverse(OpenForms()))
            {
                try
                {
                    Get(form, () => { form.Close(); return 0; });
                }
                catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
            }
            // Mono's message loop can outlive a main window that closed during its Load.
            if (!thread.Join(TimeSpan.FromSeconds(5)))
            {
                Do(posts, Application.ExitThread);
            }
            if (!thread.Join(TimeSpan.FromSeconds(20)) && OpenForms().Length > 0)
            {
                throw new TimeoutException("the main window did not close; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "'")));
            }
        }

        private static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed).ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        public static void Until(Control control, Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Get(control, done))
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("the program did not reach the expected state");
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits until no form of that type is open.</summary>
        public static void Gone<T>(int seconds = 30) where T : Form
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (OpenForms().OfType<T>().Any(f => !f.IsDisposed && f.Visible))
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException(typeof(T).Name + " did not close");
                }
                Thread.Sleep(100);
            }
        }

        public static T Wait<T>(Func<T, bool> ready = null, int seconds = 30) where T : Form
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                foreach (T form in OpenForms().OfType<T>())
                {
                    try
                    {
                        if (Get(form, () => form.Visible && (ready == null || ready(form))))
                        {
                            return form;
                        }
                    }
                    catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException)
                    {
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " did not appear; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "' " + f.IsDisposed + f.IsHandleCreated)));
        }

        /// <summary>Queues the action on the form's UI thread, so a modal dialog it opens does not block the test.</summary>
        public static void Do(Control control, Action action)
        {
            control.BeginInvoke(action);
        }

        public static R Get<R>(Control control, Func<R> read)
        {
            return (R)control.Invoke(read);
        }

        public static void Click<T>(Func<T, Button> button) where T : Form
        {
            T form = Wait<T>();
            Do(form, () => button(form).PerformClick());
        }

        /// <summary>Answers the next message box with the button of that text and returns its message.</summary>
        public static string Answer(string button = "OK", int seconds = 30)
        {
            Form box = Wait<Form>(f => f.GetType().Name == "MessageBoxForm", seconds);
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            Do(box, () => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
            Thread.Sleep(300);
            return text;
        }
    }
}
