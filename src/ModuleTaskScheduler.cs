/*
 * Registers, removes and starts Windows Task Scheduler tasks through late-bound calls on the
 * Schedule.Service COM object. Each public method opens its own service connection through
 * ConnectTaskService and works in the root folder. Each one reports through a true/false return
 * plus a message in the ref detail string, and turns exceptions into false with the exception
 * message. Task names end in the current Windows user name, so users with different names get
 * separate tasks. The daily task launches this executable with /daily on a schedule. The result
 * task launches it with /result at the user's logon, or on demand through RunResultTask, which
 * needs CreateResultTask to have registered it first.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo
{
    [StandardModule]
    internal sealed class ModuleTaskScheduler
    {
        /// <summary>
        /// Numeric values of Task Scheduler enumerations, passed as plain ints since the COM
        /// interfaces are reached only by late binding.
        /// </summary>
        private const int TASK_ACTION_EXEC = 0;
        private const int TASK_CREATE = 2;
        /// <summary>
        /// Create-or-update: registering a name that already exists replaces that task's
        /// definition, so calling CreateDailyTask again simply changes the schedule or logon type.
        /// </summary>
        private const int TASK_CREATE_OR_UPDATE = 6;
        private const int TASK_LOGON_PASSWORD = 1;
        private const int TASK_LOGON_INTERACTIVE_TOKEN = 3;
        private const int TASK_RUNLEVEL_HIGHEST = 1;
        private const int TASK_TRIGGER_DAILY = 2;
        /// <summary>
        /// Used with Triggers.Create to pick a daily trigger or a logon trigger.
        /// </summary>
        private const int TASK_TRIGGER_LOGON = 9;
        // タスク未登録時の HRESULT 値（0x80070002）
        private const int HRESULT_FILE_NOT_FOUND = -2147024894;

        /// <summary><para>現在のWindowsユーザー名を取得</para></summary>
        /// <returns><para>現在のユーザー名</para></returns>
        private static string GetTaskUserName()
        {
            return Environment.UserName;
        }

        /// <summary><para>ユーザー名衝突回避用タスク名（毎日バックアップ）を生成</para></summary>
        /// <returns><para>ユーザー名付きのタスク名</para></returns>
        internal static string GetDailyTaskName()
        {
            // For user name alice this returns the prefix followed by alice; DeleteDailyTask and
            // CreateDailyTask both build the name here, so they always address the same task.
            return "BackupRobo_Daily_" + GetTaskUserName();
        }

        /// <summary><para>ユーザー名衝突回避用タスク名（結果表示）を生成</para></summary>
        /// <returns><para>ユーザー名付きのタスク名</para></returns>
        private static string GetResultTaskName()
        {
            return "BackupRobo_Result_" + GetTaskUserName();
        }

        /// <summary><para>Task Schedulerサービスに接続し、サービスオブジェクトを返す</para></summary>
        /// <returns><para>Schedule.Serviceオブジェクト</para></returns>
        private static object ConnectTaskService()
        {
            // CreateObject instantiates the scheduler by ProgID; Connect with no arguments targets
            // the local machine as the calling user, and every later GetFolder, NewTask or GetTask
            // call needs this connection first.
            object scheduler = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("Schedule.Service"));
            NewLateBinding.LateCall(scheduler, null, "Connect", new object[0], null, null, null, true);
            return scheduler;
        }

        /// <summary><para>毎日バックアップのタスクを削除する</para></summary>
        /// <param name="detail">出力用 ● 結果詳細メッセージ</param>
        /// <returns><para>成功 <see langword="true"/> / 失敗 <see langword="false"/></para></returns>
        public static bool DeleteDailyTask(ref string detail)
        {
            bool result;
            object folder = null;
            try
            {
                // Schedule.Serviceを作成
                object scheduler = ConnectTaskService();

                // ルートフォルダを取得
                folder = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "GetFolder", new object[] { @"\" }, null, null, null));

                // タスクを削除
                try
                {
                    // The second argument is the reserved flags value, which must be 0.
                    NewLateBinding.LateCall(folder, null, "DeleteTask", new object[] { GetDailyTaskName(), 0 }, null, null, null, true);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // Only the file-not-found HRESULT counts as success, so deleting a task that
                    // is already gone still returns true; any other error is rethrown to the outer
                    // catch, which puts ex.Message in detail and returns false.
                    int hr = ex.HResult;
                    if (hr != HRESULT_FILE_NOT_FOUND)
                    {
                        throw;
                    }
                    detail = "タスク「" + GetDailyTaskName() + "」は登録されていません。";
                    ProjectData.ClearProjectError();
                    return true;
                }

                detail = "タスク「" + GetDailyTaskName() + "」を削除しました。";
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                detail = ex.Message;
                result = false;
                ProjectData.ClearProjectError();
            }
            finally
            {
                folder = null;
            }
            return result;
        }

        /// <summary><para>
        /// 毎日バックアップのタスクを作成する
        /// </para></summary>
        /// <param name="hour">バックアップ開始時刻 ● 時</param>
        /// <param name="minute">バックアップ開始時刻 ● 分</param>
        /// <param name="password">Windowsアカウントのパスワード</param>
        /// <param name="noPassword">
        /// パスワードなしでタスクを登録（InteractiveToken方式）
        /// </param>
        /// <param name="detail">出力用 ● 結果詳細メッセージ</param>
        /// <returns><para>成功 <see langword="true"/> / 失敗 <see langword="false"/></para></returns>
        public static bool CreateDailyTask(int hour, int minute, string password, bool noPassword, ref string detail)
        {
            bool result;
            object scheduler = null;
            object rootFolder = null;
            object taskDef = null;
            object trigger = null;
            object action = null;
            try
            {
                // Schedule.Serviceを作成
                scheduler = RuntimeHelpers.GetObjectValue(ConnectTaskService());

                // ルートフォルダを取得
                rootFolder = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "GetFolder", new object[] { @"\" }, null, null, null));

                string currentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                // 新規タスクを作成
                taskDef = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "NewTask", new object[] { 0 }, null, null, null));

                // タスクの登録情報
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "RegistrationInfo", new object[0], null, null, null), null, "Description", new object[] { "BackupRobo 毎日バックアップ" }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "RegistrationInfo", new object[0], null, null, null), null, "Author", new object[] { "BackupRobo" }, null, null, false, true);

                // タスクのプリンシパル（登録したユーザーで実行）
                bool useInteractiveToken = noPassword;
                // With an interactive token no password is stored and the task runs only while
                // this user is logged on; with the password logon type the credentials are saved
                // at registration, so the task can run while the user is logged off.
                if (useInteractiveToken)
                {
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "UserId", new object[] { currentUser }, null, null, false, true);
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "LogonType", new object[] { TASK_LOGON_INTERACTIVE_TOKEN }, null, null, false, true);
                }
                else
                {
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "UserId", new object[] { currentUser }, null, null, false, true);
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "LogonType", new object[] { TASK_LOGON_PASSWORD }, null, null, false, true);
                }

                // タスクの詳細設定
                // - WakeToRun          = True（スリープを解除して実行する）
                // - MultipleInstances  = 3（実行中のインスタンスを停止する）
                // - ExecutionTimeLimit = 3日
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Settings", new object[0], null, null, null), null, "WakeToRun", new object[] { true }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Settings", new object[0], null, null, null), null, "MultipleInstances", new object[] { 3 }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Settings", new object[0], null, null, null), null, "ExecutionTimeLimit", new object[] { "P3D" }, null, null, false, true);

                // 毎日のトリガー
                trigger = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(taskDef, null, "Triggers", new object[0], null, null, null), null, "Create", new object[] { TASK_TRIGGER_DAILY }, null, null, null));
                // hour must be 0-23 and minute 0-59; other values make the DateTime constructor
                // throw, and the catch turns that into false with the exception message in detail.
                DateTime startTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, minute, 0);
                // 開始時刻を過ぎている場合は翌日から開始
                if (DateTime.Compare(startTime, DateTime.Now) <= 0)
                {
                    startTime = startTime.AddDays(1);
                }
                // Written as local wall-clock time with no time-zone suffix; DaysInterval 1 then
                // repeats the run every day at that time.
                NewLateBinding.LateSet(trigger, null, "StartBoundary", new object[] { startTime.ToString("yyyy-MM-dd'T'HH:mm:ss") }, null, null);
                NewLateBinding.LateSet(trigger, null, "DaysInterval", new object[] { 1 }, null, null);
                NewLateBinding.LateSet(trigger, null, "Enabled", new object[] { true }, null, null);

                // タスクの処理
                action = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(taskDef, null, "Actions", new object[0], null, null, null), null, "Create", new object[] { TASK_ACTION_EXEC }, null, null, null));
                // The action launches this same executable from its own directory, so after the
                // executable is moved the task keeps the old path until it is registered again.
                NewLateBinding.LateSet(action, null, "Path", new object[] { Application.ExecutablePath }, null, null);
                NewLateBinding.LateSet(action, null, "Arguments", new object[] { "/daily" }, null, null);
                NewLateBinding.LateSet(action, null, "WorkingDirectory", new object[] { Path.GetDirectoryName(Application.ExecutablePath) }, null, null);

                // タスクを登録
                if (useInteractiveToken)
                {
                    // RegisterTaskDefinition takes the name, definition, flags, user, password,
                    // logon type and security descriptor. The logon type here matches the
                    // Principal settings above, and no password is sent.
                    NewLateBinding.LateGet(rootFolder, null, "RegisterTaskDefinition", new object[] { GetDailyTaskName(), RuntimeHelpers.GetObjectValue(taskDef), TASK_CREATE_OR_UPDATE, currentUser, null, TASK_LOGON_INTERACTIVE_TOKEN, null }, null, null, new bool[] { false, true, false, true, false, false, false });
                }
                else
                {
                    // The password is handed to the scheduler only at registration; if the
                    // scheduler rejects it, the call throws and the method returns false with the
                    // scheduler's message in detail.
                    NewLateBinding.LateGet(rootFolder, null, "RegisterTaskDefinition", new object[] { GetDailyTaskName(), RuntimeHelpers.GetObjectValue(taskDef), TASK_CREATE_OR_UPDATE, currentUser, password, TASK_LOGON_PASSWORD, null }, null, null, new bool[] { false, true, false, true, true, false, false });
                }

                // 詳細メッセージを作成
                detail = "毎日バックアップのタスクを登録しました。";

                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                detail = ex.Message;
                result = false;
                ProjectData.ClearProjectError();
            }
            finally
            {
                action = null;
                trigger = null;
                taskDef = null;
                rootFolder = null;
                scheduler = null;
            }
            return result;
        }

        /// <summary><para>ログオン時にバックアップ結果を表示するタスクを作成する</para></summary>
        /// <param name="detail">出力用 ● 結果詳細メッセージ</param>
        /// <returns><para>成功 <see langword="true"/> / 失敗 <see langword="false"/></para></returns>
        public static bool CreateResultTask(ref string detail)
        {
            bool result;
            object scheduler = null;
            object rootFolder = null;
            object taskDef = null;
            object trigger = null;
            object action = null;
            try
            {
                // Schedule.Serviceを作成
                scheduler = RuntimeHelpers.GetObjectValue(ConnectTaskService());

                // ルートフォルダを取得
                rootFolder = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "GetFolder", new object[] { @"\" }, null, null, null));

                string currentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                // 新規タスクを作成
                taskDef = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "NewTask", new object[] { 0 }, null, null, null));

                // タスクの登録情報
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "RegistrationInfo", new object[0], null, null, null), null, "Description", new object[] { "BackupRobo 毎日バックアップ結果表示" }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "RegistrationInfo", new object[0], null, null, null), null, "Author", new object[] { "BackupRobo" }, null, null, false, true);

                // タスクのプリンシパル（ログオン中のユーザーで実行）
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "UserId", new object[] { currentUser }, null, null, false, true);
                // Always an interactive token here, so no password is needed and the task runs
                // only inside this user's logged-on session.
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(taskDef, null, "Principal", new object[0], null, null, null), null, "LogonType", new object[] { TASK_LOGON_INTERACTIVE_TOKEN }, null, null, false, true);

                // ログオン時のトリガー
                trigger = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(taskDef, null, "Triggers", new object[0], null, null, null), null, "Create", new object[] { TASK_TRIGGER_LOGON }, null, null, null));
                // Setting UserId on the logon trigger limits it to this user's logons; without it
                // the trigger fires when any user logs on.
                NewLateBinding.LateSet(trigger, null, "UserId", new object[] { currentUser }, null, null);
                NewLateBinding.LateSet(trigger, null, "Enabled", new object[] { true }, null, null);

                // タスクの処理
                action = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(taskDef, null, "Actions", new object[0], null, null, null), null, "Create", new object[] { TASK_ACTION_EXEC }, null, null, null));
                NewLateBinding.LateSet(action, null, "Path", new object[] { Application.ExecutablePath }, null, null);
                // /result tells this launch apart from the daily task's /daily launch of the same
                // executable.
                NewLateBinding.LateSet(action, null, "Arguments", new object[] { "/result" }, null, null);
                NewLateBinding.LateSet(action, null, "WorkingDirectory", new object[] { Path.GetDirectoryName(Application.ExecutablePath) }, null, null);

                // タスクを登録
                NewLateBinding.LateGet(rootFolder, null, "RegisterTaskDefinition", new object[] { GetResultTaskName(), RuntimeHelpers.GetObjectValue(taskDef), TASK_CREATE_OR_UPDATE, currentUser, null, TASK_LOGON_INTERACTIVE_TOKEN, null }, null, null, new bool[] { false, true, false, true, false, false, false });

                // 詳細メッセージを作成
                detail = "バックアップ結果表示タスクを登録しました。";

                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                detail = ex.Message;
                result = false;
                ProjectData.ClearProjectError();
            }
            finally
            {
                action = null;
                trigger = null;
                taskDef = null;
                rootFolder = null;
                scheduler = null;
            }
            return result;
        }

        /// <summary><para>タスク名を指定してタスクを実行する（結果表示）</para></summary>
        /// <param name="detail">出力用 ● 結果詳細メッセージ</param>
        /// <returns><para>成功 <see langword="true"/> / 失敗 <see langword="false"/></para></returns>
        public static bool RunResultTask(ref string detail)
        {
            bool result;
            try
            {
                object scheduler = ConnectTaskService();
                object rootFolder = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(scheduler, null, "GetFolder", new object[] { @"\" }, null, null, null));
                // GetTask throws if no result task is registered under this user name, and the
                // error ends up in the catch as false.
                object task = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(rootFolder, null, "GetTask", new object[] { GetResultTaskName() }, null, null, null));
                // Run takes one parameters argument; a single null element starts the action with
                // the Arguments stored in the task, here /result. Run does not wait for the
                // launched program to finish before returning.
                NewLateBinding.LateCall(task, null, "Run", new object[1], null, null, null, true);

                detail = "バックアップ結果表示タスクを起動しました。";
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                detail = ex.Message;
                result = false;
                ProjectData.ClearProjectError();
            }
            return result;
        }
    }
}
