/*
 * Copies the backup result held in Module1's shared fields into a DailyResultData and writes it as
 * XML to daily_result.xml under Module1.dirSet, then reads it back into those same fields later.
 * SaveResult and LoadResult mirror each other field for field, so a new field has to be added to
 * both and to DailyResultData. Both methods swallow every exception and report only true or false.
 * Exists and DeleteResult let callers check for the file or clear it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo
{
    /// <summary>
    /// 毎日バックアップの結果データ（ローカルファイルに保存）
    /// </summary>
    public class DailyResultData
    {
        /// <summary>
        /// Holds the result enum as an int; LoadResult casts it back to Module1.BackupResultType,
        /// so renumbering that enum changes how files already saved are read.
        /// </summary>
        private int _Result;
        private DateTime _StartTime;
        private DateTime _EndTime;
        /// <summary>
        /// Elapsed time is kept as a long tick count; LoadResult rebuilds it with
        /// TimeSpan.FromTicks, e.g. 90 seconds is stored as 900000000.
        /// </summary>
        private long _ElapsedTicks;
        private bool _HideOpenLog;
        private string _LogPath;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object while
        /// deserializing.
        /// </summary>
        public DailyResultData()
        {
        }

        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        public DateTime EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        public long ElapsedTicks
        {
            get { return _ElapsedTicks; }
            set { _ElapsedTicks = value; }
        }

        public bool HideOpenLog
        {
            get { return _HideOpenLog; }
            set { _HideOpenLog = value; }
        }

        public string LogPath
        {
            get { return _LogPath; }
            set { _LogPath = value; }
        }
    }

    [StandardModule]
    internal sealed class ModuleDailyResult
    {
        /// <summary>ローカルファイルパス</summary>
        private static string ResultFile
        {
            // Rebuilt on every access from Module1.dirSet, so changing dirSet redirects later
            // saves, loads and deletes.
            get { return Path.Combine(Module1.dirSet, "daily_result.xml"); }
        }

        /// <summary>結果をローカルファイルに保存</summary>
        public static bool SaveResult()
        {
            bool result;
            try
            {
                DailyResultData data = new DailyResultData();
                data.Result = (int)Module1.BackupResult;
                data.StartTime = Module1.BackupStartTime;
                data.EndTime = Module1.BackupEndTime;
                data.ElapsedTicks = Module1.BackupElapsedTime.Ticks;
                data.HideOpenLog = Module1.HideOpenLogButton;
                data.LogPath = Module1.pbBuLog;

                XmlSerializer serializer = new XmlSerializer(typeof(DailyResultData));
                // false overwrites any existing file; UTF8Encoding(false) writes no byte-order
                // mark, matching the encoding LoadResult reads with.
                using (StreamWriter writer = new StreamWriter(ResultFile, false, new System.Text.UTF8Encoding(false)))
                {
                    serializer.Serialize(writer, data);
                }
                result = true;
            }
            catch (Exception ex)
            {
                // A missing directory, denied access or serializer error all end here as false;
                // the VB error state is set and then cleared so it does not linger.
                ProjectData.SetProjectError(ex);
                result = false;
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>ローカルファイルから結果を読み込み</summary>
        public static bool LoadResult()
        {
            bool result;
            // A missing file returns false and leaves the Module1 fields untouched.
            if (!File.Exists(ResultFile))
            {
                result = false;
            }
            else
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DailyResultData));
                    DailyResultData data;
                    using (StreamReader reader = new StreamReader(ResultFile, new System.Text.UTF8Encoding(false)))
                    {
                        data = (DailyResultData)serializer.Deserialize(reader);
                    }
                    // Assignments start only after Deserialize succeeds, so a corrupt file throws
                    // before any Module1 field changes.
                    Module1.BackupResult = (Module1.BackupResultType)data.Result;
                    Module1.BackupStartTime = data.StartTime;
                    Module1.BackupEndTime = data.EndTime;
                    Module1.BackupElapsedTime = TimeSpan.FromTicks(data.ElapsedTicks);
                    Module1.HideOpenLogButton = data.HideOpenLog;
                    Module1.pbBuLog = data.LogPath;
                    result = true;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    result = false;
                    ProjectData.ClearProjectError();
                }
            }
            return result;
        }

        /// <summary>結果ファイルが存在するか</summary>
        public static bool Exists()
        {
            return File.Exists(ResultFile);
        }

        /// <summary>結果ファイルを削除</summary>
        public static void DeleteResult()
        {
            try
            {
                // Delete errors are swallowed, so the file can still exist after this returns.
                if (File.Exists(ResultFile))
                {
                    File.Delete(ResultFile);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
