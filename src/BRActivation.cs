/*
 * Sends a license activation request as a form POST and returns the parsed JSON reply.
 * ActivateAsync rejects blank key, mail address or PC id, trims and normalizes their case, and
 * adds the support key only when one is given. A reply that parses to null raises
 * InvalidOperationException; any other reply is returned unchanged for the caller to inspect.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MyBackupRobo
{
    /// <summary>
    /// Each property maps to the snake_case key in its JsonProperty attribute; keys absent from the
    /// reply keep their defaults (false or null).
    /// </summary>
    public class BRActivationResponse
    {
        [JsonProperty("success")] public bool Success { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
        /// <summary>
        /// Nullable, so a missing or null activation_id stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("activation_id")] public long? ActivationId { get; set; }
        [JsonProperty("license_hint")] public string LicenseHint { get; set; }
        [JsonProperty("already_activated")] public bool AlreadyActivated { get; set; }
        [JsonProperty("issued_at")] public string IssuedAt { get; set; }
        [JsonProperty("signature")] public string Signature { get; set; }

        [JsonProperty("error_code")]
        public string ErrorCode { get; set; }

        [JsonProperty("requires_support_key")]
        public bool RequiresSupportKey { get; set; }
    }

    public sealed class BRActivation
    {
        private const string ActivateUrl =
    "https://activation-server.example/api/activate.php";

        /// <summary>
        /// Private constructor; the class is used only through its static method.
        /// </summary>
        private BRActivation()
        {
        }

        public static async Task<BRActivationResponse> ActivateAsync(
            string licenseKey,
            string mailAddress,
            string pcId,
            string supportKey = "")
        {
            if (string.IsNullOrWhiteSpace(licenseKey))
                throw new ArgumentException("ライセンスキーが入力されていません。", nameof(licenseKey));

            if (string.IsNullOrWhiteSpace(mailAddress))
                throw new ArgumentException("メールアドレスが入力されていません。", nameof(mailAddress));

            if (string.IsNullOrWhiteSpace(pcId))
                throw new ArgumentException("PC情報を取得できませんでした。", nameof(pcId));

            using (var client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromSeconds(15);

                // A key entered as " abcd-1234 " is sent as "ABCD-1234"; app_version is always the
                // fixed value shown.
                var form = new Dictionary<string, string>
                {
                    { "license_key", licenseKey.Trim().ToUpperInvariant() },
                    { "email", mailAddress.Trim().ToLowerInvariant() },
                    { "pc_id", pcId.Trim().ToLowerInvariant() },
                    { "app_version", "2.0" }
                };
                // A blank support key is left out of the form entirely rather than sent empty.
                if (!string.IsNullOrWhiteSpace(supportKey))
                {
                    form.Add("support_key", supportKey.Trim().ToUpperInvariant());
                }

                // The ActivateUrl app setting, when present, overrides the built-in URL.
                using (var content = new FormUrlEncodedContent(form))
                using (var res = await client.PostAsync(System.Configuration.ConfigurationManager.AppSettings["ActivateUrl"] ?? ActivateUrl, content))
                {
                    var jsonText = await res.Content.ReadAsStringAsync();

                    var json = JsonConvert.DeserializeObject<BRActivationResponse>(jsonText);

                    // An empty body or a literal null deserializes to null; malformed JSON throws
                    // from the line above instead.
                    if (json == null)
                    {
                        throw new InvalidOperationException("認証サーバーから正しい応答を受信できませんでした。");
                    }

                    return json;
                }
            }
        }
    }
}
