using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;

namespace MyBackupRobo
{
    /// <summary>
    /// The licence file is kept like the trial file: JSON, protected for this machine, in the same
    /// License folder.
    /// </summary>
    public sealed class BRLicense
    {
        private static readonly string LicenseFilePath = Path.Combine(Path.GetDirectoryName(BRTrial.GetFilePath()), "license.dat");

        private BRLicense()
        {
        }

        // ==================================================
        // ライセンスファイルが存在するか
        // ==================================================
        public static bool Exists()
        {
            return File.Exists(LicenseFilePath);
        }

        // ==================================================
        // このPCで認証済みか
        // ==================================================
        public static bool IsActivated()
        {
            var data = Load();

            return data != null && string.Equals(data.PcId, BRMachine.GetPcId(), StringComparison.OrdinalIgnoreCase);
        }

        // ==================================================
        // 認証に成功した応答を保存
        // ==================================================
        public static void Save(BRActivationResponse response, string mailAddress)
        {
            var data = new BRLicenseData
            {
                ActivationId = response.ActivationId,
                LicenseHint = response.LicenseHint,
                IssuedAt = response.IssuedAt,
                Signature = response.Signature,
                Email = mailAddress.Trim().ToLowerInvariant(),
                PcId = BRMachine.GetPcId()
            };

            Directory.CreateDirectory(Path.GetDirectoryName(LicenseFilePath));

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));

            File.WriteAllBytes(LicenseFilePath, ProtectedData.Protect(bytes, null, DataProtectionScope.LocalMachine));
        }

        // Any read, decrypt or parse failure gives null, which callers treat as not activated.
        private static BRLicenseData Load()
        {
            if (!Exists())
            {
                return null;
            }

            try
            {
                var bytes = ProtectedData.Unprotect(File.ReadAllBytes(LicenseFilePath), null, DataProtectionScope.LocalMachine);

                return JsonConvert.DeserializeObject<BRLicenseData>(Encoding.UTF8.GetString(bytes));
            }
            catch (Exception projectError)
            {
                ProjectData.SetProjectError(projectError);
                ProjectData.ClearProjectError();
                return null;
            }
        }
    }

    public class BRLicenseData
    {
        [JsonProperty("activation_id")] public long? ActivationId { get; set; }
        [JsonProperty("license_hint")] public string LicenseHint { get; set; }
        [JsonProperty("issued_at")] public string IssuedAt { get; set; }
        [JsonProperty("signature")] public string Signature { get; set; }
        [JsonProperty("email")] public string Email { get; set; }
        [JsonProperty("pc_id")] public string PcId { get; set; }
    }
}
