using System;
using System.Collections.Generic;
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

        private static readonly Dictionary<FieldInfo, object> Start;

        protected readonly string Dir;

        static ProgramTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "home"));
            Start = typeof(Module1).GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }

        protected ProgramTest()
        {
            foreach (var field in Start)
            {
                field.Key.SetValue(null, field.Value);
            }
            if (Directory.Exists(Module1.dirPath))
            {
                Directory.Delete(Module1.dirPath, true);
            }
            File.Delete(BRTrial.GetFilePath());
            File.Delete(Path.Combine(Path.GetDirectoryName(BRTrial.GetFilePath()), "license.dat"));
            Dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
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

        /// <summary>First start as a new user: agreement, trial, settings saved with source and target.</summary>
        protected void FirstStart(string source, string target, Action<Form3> more = null)
        {
            using (var ui = Ui.Start())
            {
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
            }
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

        public Form1 Main;

        public static Ui Start()
        {
            var ui = new Ui();
            var ready = new ManualResetEvent(false);
            ui.thread = new Thread(() =>
            {
                ui.Main = MyProject.Forms.Form1;
                ready.Set();
                Application.Run(ui.Main);
            });
            ui.thread.SetApartmentState(ApartmentState.STA);
            ui.thread.IsBackground = true;
            ui.thread.Start();
            ready.WaitOne();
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

        public void Dispose()
        {
            if (thread.IsAlive && !Main.IsDisposed)
            {
                Get(Main, () => { Main.Close(); return 0; });
            }
            if (!thread.Join(TimeSpan.FromSeconds(20)))
            {
                throw new TimeoutException("the main window did not close; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "'")));
            }
        }

        private static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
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
            throw new TimeoutException(typeof(T).Name + " did not appear");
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
