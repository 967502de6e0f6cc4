/*
 * Tracks a fixed-length trial through one record shared by the whole machine. StartTrial writes
 * the record once, IsValid checks it and moves its last-run time forward, and DaysRemaining and
 * GetLastTrialDate only read it. All access goes through Load and Save, which store BRTrialData as
 * JSON encrypted with DPAPI at machine scope. A missing file or one that cannot be read is treated
 * as having no trial.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace MyBackupRobo
{
    public sealed class BRTrial
    {
        /// <summary>
        /// Trial length in days. IsValid accepts start date + 14 inclusive, so a trial started on
        /// day D runs through D+14, which is 15 UTC calendar days.
        /// </summary>
        private const int TrialDays = 14;

        /// <summary>
        /// CommonApplicationData is shared by all users, so there is one trial record per machine,
        /// not per account.
        /// </summary>
        private static readonly string TrialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BackupRobo", "License");
        private static readonly string TrialFilePath = Path.Combine(TrialDirectory, "trial.dat");

        /// <summary>
        /// Only static members are used, so the constructor is private.
        /// </summary>
        private BRTrial()
        {
        }

        // ==================================================
        // 体験版が存在するか
        // ==================================================
        public static bool Exists()
        {
            return File.Exists(TrialFilePath);
        }

        // ==================================================
        // 体験版開始
        // ==================================================
        public static void StartTrial()
        {

            // An existing file, even one Load cannot read, stops a new start, so restarting the
            // app never resets the dates.
            if (Exists())
            {
                return;
            }

            // UTC keeps the stored times and later comparisons independent of local time-zone
            // changes.
            var now = DateTime.UtcNow;

            var data = new BRTrialData
            {
                StartedAt = now,
                LastRunAt = now,

                PcId = BRMachine.GetPcId()
            };

            Save(data);
        }

        // ==================================================
        // 体験版として有効か
        // ==================================================
        public static bool IsValid()
        {
            var data = Load();

            if (data == null)
            {
                return false;
            }

            // 別PC防止
            if (!string.Equals(data.PcId,BRMachine.GetPcId(),StringComparison.OrdinalIgnoreCase))
            {
                // A record whose machine id differs from this machine's (case-insensitive) ends
                // the trial.
                return false;
            }

            // A clock more than 5 minutes behind the last recorded run is rejected. Example: with
            // LastRunAt 10:00, now 9:56 passes and 9:54 fails.
            var now = DateTime.UtcNow;

            // 時計戻し防止
            if (now < data.LastRunAt.AddMinutes(-5))
            {
                return false;
            }

            // Only whole dates are compared. A start at 23:00 UTC on the 3rd stays valid until the
            // end of the 17th.
            var today = now.Date;
            var started = data.StartedAt.Date;

            // 14日経過
            if (today > started.AddDays(TrialDays))
            {
                return false;
            }

            // 最終起動更新
            data.LastRunAt = now;
            // Only a successful check saves. This moves LastRunAt forward, which the clock check
            // above relies on.
            Save(data);

            return true;
        }

        // ==================================================
        // 残り日数
        // ==================================================
        public static int DaysRemaining()
        {
            var data = Load();

            if (data == null)
            {
                return 0;
            }

            var today = DateTime.UtcNow.Date;

            var started = data.StartedAt.Date;

            // Both values are midnight dates, so the difference is a whole number of days. Start
            // on the 3rd and today the 10th gives 7.
            var left = checked((int)Math.Round((started.AddDays(TrialDays) - today).TotalDays));

            if (left < 0)
            {
                return 0;
            }

            // The +1 counts today, giving 15 on the start day, 1 on the last valid day, and 0
            // after that because of the check above.
            return checked(left + 1);
        }

        // ==================================================
        // 保存
        // ==================================================
        private static void Save(BRTrialData data)
        {
            Directory.CreateDirectory(TrialDirectory);

            string json = JsonConvert.SerializeObject(data);

            var bytes = Encoding.UTF8.GetBytes(json);

            // Machine scope with no extra entropy: any account on this machine can decrypt the
            // data, but another machine cannot.
            var encrypted = ProtectedData.Protect(bytes,null,DataProtectionScope.LocalMachine);

            // Writing to a temporary file first leaves the existing record untouched if the write
            // fails.
            string tempPath = TrialFilePath + ".tmp";

            File.WriteAllBytes(tempPath,encrypted);

            // The two-argument File.Move throws when the target exists, so the old file is deleted
            // first.
            if (File.Exists(TrialFilePath))
            {
                File.Delete(TrialFilePath);
            }

            File.Move(tempPath,TrialFilePath);
        }

        // ==================================================
        // 読込
        // ==================================================
        private static BRTrialData Load()
        {
            if (!File.Exists(TrialFilePath))
            {
                return null;
            }

            try
            {
                // A failed read, failed decryption (data from another machine or altered bytes)
                // and bad JSON all return null, the same result as a missing file.
                var encrypted = File.ReadAllBytes(TrialFilePath);

                var bytes = ProtectedData.Unprotect(encrypted, null, DataProtectionScope.LocalMachine);

                string json = Encoding.UTF8.GetString(bytes);

                return JsonConvert.DeserializeObject<BRTrialData>(json);
            }
            catch (Exception projectError)
            {
                // Records and then clears the Visual Basic error state; the exception itself is
                // swallowed.
                ProjectData.SetProjectError(projectError);
                ProjectData.ClearProjectError();
                return null;
            }
        }
        public static string GetFilePath()
        {
            return TrialFilePath;
        }
        /// <summary>
        /// Gives the last valid trial date (start date + 14, UTC) or null when there is no readable
        /// record. It does not check the machine id or the clock.
        /// </summary>
        public static DateTime? GetLastTrialDate()
        {
            var data = Load();

            if (data == null)
            {
                return null;
            }

            return data.StartedAt.Date.AddDays(TrialDays);
        }
    }
    /// <summary>
    /// JSON payload that Save encrypts. The snake_case property names set the stored keys, so
    /// renaming them would make existing records unreadable.
    /// </summary>
    public class BRTrialData
    {
        // 体験版開始日時
        [JsonProperty("started_at")]
        public DateTime StartedAt { get; set; }

        // 最終起動日時
        [JsonProperty("last_run_at")]
        public DateTime LastRunAt { get; set; }

        // 起動したPC
        [JsonProperty("pc_id")]
        public string PcId { get; set; }

    }
}
