// Stand-in for the Task Scheduler 2.0 COM service (ProgID "Schedule.Service") on Linux/Mono.
// Only the members that src/ModuleTaskScheduler.cs reaches by late binding exist.
// Tasks are kept one per file, $XDG_DATA_HOME/TaskSchedulerStandIn/<name>.task
// (XDG_DATA_HOME defaults to $HOME/.local/share), as key=value lines in UTF-8:
//   Enabled=true|false, Description, Author, UserId, LogonType, WakeToRun,
//   MultipleInstances, ExecutionTimeLimit,
//   TriggerN.Type, TriggerN.StartBoundary, TriggerN.DaysInterval, TriggerN.Enabled, TriggerN.UserId,
//   ActionN.Path, ActionN.Arguments, ActionN.WorkingDirectory   (N = 1, 2, ...)
// The password is checked for presence only and never stored.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TaskSchedulerStandIn
{
    [ComVisible(true)]
    [ProgId("Schedule.Service")]
    public class TaskService
    {
        /// <summary>
        /// Connect does nothing here. The Windows service's Connect attaches to the scheduler on
        /// the local or a named computer, and fails when it cannot.
        /// </summary>
        public void Connect()
        {
        }

        public TaskFolder GetFolder(string path)
        {
            // Any path gives a folder here, even one never created. The Windows service fails for
            // a folder that does not exist.
            return new TaskFolder(path);
        }

        public TaskDefinition NewTask(int flags)
        {
            return new TaskDefinition();
        }
    }

    public class TaskFolder
    {
        private const int TASK_CREATE = 2;
        private const int TASK_UPDATE = 4;
        private const int TASK_LOGON_PASSWORD = 1;

        private readonly string folder;

        internal TaskFolder(string path)
        {
            folder = path;
        }

        public void DeleteTask(string name, int flags)
        {
            string file = Store.FileOf(folder, name);
            if (!File.Exists(file))
                throw Store.NotFound();
            File.Delete(file);
        }

        public RegisteredTask GetTask(string path)
        {
            string file = Store.FileOf(folder, path);
            if (!File.Exists(file))
                throw Store.NotFound();
            return new RegisteredTask(Store.Read(file));
        }

        public RegisteredTask RegisterTaskDefinition(string path, object definition, int flags,
            object userId, object password, int logonType, object sddl)
        {
            TaskDefinition def = (TaskDefinition)definition;
            string file = Store.FileOf(folder, path);
            bool exists = File.Exists(file);
            if (exists && (flags & TASK_UPDATE) == 0)
                throw new COMException("Cannot create a file when that file already exists. (Exception from HRESULT: 0x800700B7)", unchecked((int)0x800700B7));
            if (!exists && (flags & TASK_CREATE) == 0)
                throw Store.NotFound();
            // Any non-empty password passes here, whereas the Windows service rejects one that
            // does not match the account.
            if (logonType == TASK_LOGON_PASSWORD && string.IsNullOrEmpty(password as string))
                throw new COMException("The user name or password is incorrect. (Exception from HRESULT: 0x8007052E)", unchecked((int)0x8007052E));

            var task = new Dictionary<string, string>();
            // Every task is stored as enabled here, whereas the Windows service takes this from
            // the definition's Settings.Enabled.
            task["Enabled"] = "true";
            task["Description"] = def.RegistrationInfo.Description;
            task["Author"] = def.RegistrationInfo.Author;
            task["UserId"] = userId != null ? Convert.ToString(userId) : def.Principal.UserId;
            task["LogonType"] = logonType.ToString();
            task["WakeToRun"] = Store.Bool(def.Settings.WakeToRun);
            task["MultipleInstances"] = def.Settings.MultipleInstances.ToString();
            task["ExecutionTimeLimit"] = def.Settings.ExecutionTimeLimit;
            for (int i = 0; i < def.Triggers.Items.Count; i++)
            {
                Trigger t = def.Triggers.Items[i];
                string k = "Trigger" + (i + 1) + ".";
                task[k + "Type"] = t.Type.ToString();
                task[k + "StartBoundary"] = t.StartBoundary;
                task[k + "DaysInterval"] = t.DaysInterval.ToString();
                task[k + "Enabled"] = Store.Bool(t.Enabled);
                task[k + "UserId"] = t.UserId;
            }
            for (int i = 0; i < def.Actions.Items.Count; i++)
            {
                ExecAction a = def.Actions.Items[i];
                string k = "Action" + (i + 1) + ".";
                task[k + "Path"] = a.Path;
                task[k + "Arguments"] = a.Arguments;
                task[k + "WorkingDirectory"] = a.WorkingDirectory;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Store.Write(file, task);
            return new RegisteredTask(task);
        }
    }

    public class RegisteredTask
    {
        private readonly Dictionary<string, string> task;

        internal RegisteredTask(Dictionary<string, string> values)
        {
            task = values;
        }

        /// <summary>
        /// Run starts each action itself, as a child of the calling process, and returns nothing.
        /// The Windows service instead runs the task through the scheduler under the task's account
        /// and returns a running-task object.
        /// </summary>
        public void Run(object parameters)
        {
            if (Store.Get(task, "Enabled") != "true")
                throw new COMException("The task is disabled. (Exception from HRESULT: 0x80041326)", unchecked((int)0x80041326));
            for (int n = 1; task.ContainsKey("Action" + n + ".Path"); n++)
            {
                string k = "Action" + n + ".";
                var psi = new ProcessStartInfo(Store.Get(task, k + "Path"), Store.Get(task, k + "Arguments"));
                psi.WorkingDirectory = Store.Get(task, k + "WorkingDirectory");
                psi.UseShellExecute = false;
                Process.Start(psi).Dispose();
            }
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public Principal Principal { get; } = new Principal();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TriggerCollection Triggers { get; } = new TriggerCollection();
        public ActionCollection Actions { get; } = new ActionCollection();
    }

    public class RegistrationInfo
    {
        public string Description { get; set; } = "";
        public string Author { get; set; } = "";
    }

    public class Principal
    {
        public string UserId { get; set; } = "";
        public int LogonType { get; set; }
    }

    public class TaskSettings
    {
        public bool WakeToRun { get; set; }
        public int MultipleInstances { get; set; }
        public string ExecutionTimeLimit { get; set; } = "";
    }

    public class TriggerCollection
    {
        internal readonly List<Trigger> Items = new List<Trigger>();

        public Trigger Create(int type)
        {
            var t = new Trigger(type);
            Items.Add(t);
            return t;
        }
    }

    public class Trigger
    {
        internal readonly int Type;

        internal Trigger(int type)
        {
            Type = type;
        }

        public string StartBoundary { get; set; } = "";
        public int DaysInterval { get; set; }
        public bool Enabled { get; set; } = true;
        public string UserId { get; set; } = "";
    }

    public class ActionCollection
    {
        private const int TASK_ACTION_EXEC = 0;
        internal readonly List<ExecAction> Items = new List<ExecAction>();

        public ExecAction Create(int type)
        {
            // Only exec actions exist here, whereas the Windows service also accepts other action
            // types, such as COM handlers.
            if (type != TASK_ACTION_EXEC)
                throw new ArgumentException("Only TASK_ACTION_EXEC (0) is supported by this stand-in.", "type");
            var a = new ExecAction();
            Items.Add(a);
            return a;
        }
    }

    public class ExecAction
    {
        public string Path { get; set; } = "";
        public string Arguments { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";
    }

    internal static class Store
    {
        // The task file for a name in a folder; "\" separators become subfolders of the store.
        internal static string FileOf(string folder, string name)
        {
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(dataHome))
                dataHome = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", ".local/share");
            string relative = (folder.TrimEnd('\\') + "\\" + name).Trim('\\').Replace('\\', '/');
            return System.IO.Path.Combine(dataHome, "TaskSchedulerStandIn", relative + ".task");
        }

        // Thrown for an absent task; its HResult is 0x80070002, as the caller expects.
        internal static Exception NotFound()
        {
            return new FileNotFoundException("The system cannot find the file specified. (Exception from HRESULT: 0x80070002)");
        }

        internal static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        internal static string Get(Dictionary<string, string> task, string key)
        {
            string value;
            return task.TryGetValue(key, out value) ? value : "";
        }

        internal static Dictionary<string, string> Read(string file)
        {
            var task = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    task[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            return task;
        }

        internal static void Write(string file, Dictionary<string, string> task)
        {
            var text = new StringBuilder();
            foreach (var pair in task)
                text.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
            File.WriteAllText(file, text.ToString());
        }
    }
}
