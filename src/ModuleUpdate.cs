using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo
{
    /// <summary>
    /// アップデート確認・インストーラーのダウンロード・電子署名の検証・起動。
    /// The update address holds version.txt (the latest version as text, e.g. "2.0.1") and
    /// BackupRoboSetup.exe (the Authenticode-signed installer).
    /// </summary>
    [StandardModule]
    internal sealed class ModuleUpdate
    {
        // 組み込みの更新先。.config の appSettings "UpdateUrl" があればそちらを使う
        private const string DEFAULT_UPDATE_URL = "https://www.vendor.example/update/";
        private const string UPDATE_URL_KEY = "UpdateUrl";
        private const string VERSION_FILE = "version.txt";
        private const string INSTALLER_FILE = "BackupRoboSetup.exe";

        // バージョン確認は起動時に走るので短め、ダウンロードは全体で長め
        private static readonly TimeSpan VersionTimeout = TimeSpan.FromSeconds(15);
        private static readonly TimeSpan DownloadTimeout = TimeSpan.FromMinutes(10);

        private const int BUFFER_SIZE = 81920;

        /// <summary><para>更新先のアドレス（末尾は必ず "/"）</para></summary>
        private static string UpdateUrl
        {
            get
            {
                string url = null;
                try
                {
                    url = ConfigurationManager.AppSettings[UPDATE_URL_KEY];
                }
                catch (Exception projectError)
                {
                    // A broken .config falls back to the built-in address.
                    ProjectData.SetProjectError(projectError);
                    url = null;
                    ProjectData.ClearProjectError();
                }

                if (string.IsNullOrWhiteSpace(url))
                {
                    url = DEFAULT_UPDATE_URL;
                }

                url = url.Trim();
                if (!url.EndsWith("/", StringComparison.Ordinal))
                {
                    url += "/";
                }
                return url;
            }
        }

        /// <summary><para>最新バージョン（version.txt の内容）を取得</para></summary>
        /// <returns><para>前後の空白を除いたバージョン文字列。取得できなければ null</para></returns>
        public static async Task<string> GetLatestVersionAsync()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = VersionTimeout;
                    using (HttpResponseMessage res = await client.GetAsync(UpdateUrl + VERSION_FILE).ConfigureAwait(false))
                    {
                        if (res.StatusCode != HttpStatusCode.OK)
                        {
                            return null;
                        }

                        string text = await res.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (text == null)
                        {
                            return null;
                        }

                        text = text.Trim();
                        return text.Length == 0 ? null : text;
                    }
                }
            }
            catch (Exception projectError)
            {
                // Unreachable server, timeout, bad address: all read as "unknown".
                ProjectData.SetProjectError(projectError);
                ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary><para>現在のバージョンより新しいバージョンが公開されているか</para></summary>
        /// <returns><para>新しい場合 True。取得失敗・解釈できない場合は False</para></returns>
        public static async Task<bool> CheckUpdateAsync()
        {
            string latest = await GetLatestVersionAsync().ConfigureAwait(false);
            if (latest == null)
            {
                return false;
            }

            Version latestVersion;
            Version currentVersion;
            if (!Version.TryParse(latest, out latestVersion)
                || !Version.TryParse(Module_Version.APP_VERSION, out currentVersion))
            {
                return false;
            }

            return latestVersion > currentVersion;
        }

        /// <summary><para>インストーラーを一時フォルダーへダウンロード（進捗 0～100 を通知）</para></summary>
        /// <param name="progress"><para>進捗（パーセント）の通知先。null 可</para></param>
        /// <returns><para>保存したファイルのパス。失敗時は null</para></returns>
        public static async Task<string> DownloadWithProgressAsync(IProgress<int> progress)
        {
            string path = Path.Combine(Path.GetTempPath(), INSTALLER_FILE);
            try
            {
                int lastPercent = 0;
                if (progress != null)
                {
                    progress.Report(0);
                }

                using (CancellationTokenSource cts = new CancellationTokenSource(DownloadTimeout))
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = DownloadTimeout;
                    // Headers only, so the body can be read piece by piece and progress reported.
                    using (HttpResponseMessage res = await client.GetAsync(UpdateUrl + INSTALLER_FILE, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false))
                    {
                        if (res.StatusCode != HttpStatusCode.OK)
                        {
                            return null;
                        }

                        long? total = res.Content.Headers.ContentLength;
                        // A stalled body read is ended by closing the response when time runs out.
                        using (cts.Token.Register(res.Dispose))
                        using (Stream src = await res.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        using (FileStream dst = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, BUFFER_SIZE, true))
                        {
                            byte[] buffer = new byte[BUFFER_SIZE];
                            long received = 0;
                            while (true)
                            {
                                int n = await src.ReadAsync(buffer, 0, buffer.Length, cts.Token).ConfigureAwait(false);
                                if (n <= 0)
                                {
                                    break;
                                }

                                await dst.WriteAsync(buffer, 0, n, cts.Token).ConfigureAwait(false);
                                received += n;

                                if (total.HasValue && total.Value > 0 && progress != null)
                                {
                                    int percent = (int)Math.Min(100L, received * 100L / total.Value);
                                    if (percent != lastPercent)
                                    {
                                        lastPercent = percent;
                                        progress.Report(percent);
                                    }
                                }
                            }

                            // A body shorter than Content-Length is a broken download.
                            if (total.HasValue && received != total.Value)
                            {
                                throw new IOException("ダウンロードが途中で終了しました。");
                            }
                        }
                    }
                }

                // Without a Content-Length nothing was reported while reading, so 100 is sent here.
                if (progress != null && lastPercent != 100)
                {
                    progress.Report(100);
                }
                return path;
            }
            catch (Exception projectError)
            {
                ProjectData.SetProjectError(projectError);
                try
                {
                    // A partial file is not left behind.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception projectError2)
                {
                    ProjectData.SetProjectError(projectError2);
                    ProjectData.ClearProjectError();
                }
                ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary><para>インストーラーの電子署名（Authenticode）を検証</para></summary>
        /// <returns><para>署名があり、署名者の証明書が信頼されたルートまで検証できた場合のみ True</para></returns>
        public static bool VerifyInstaller(string path)
        {
            try
            {
                // Throws for a file that carries no signature.
                X509Certificate signer = X509Certificate.CreateFromSignedFile(path);
                using (X509Certificate2 cert = new X509Certificate2(signer))
                using (X509Chain chain = new X509Chain())
                {
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    return chain.Build(cert);
                }
            }
            catch (Exception projectError)
            {
                ProjectData.SetProjectError(projectError);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary><para>インストーラーを起動</para></summary>
        /// <returns><para>起動できた場合 True</para></returns>
        public static bool StartInstaller(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }

                Process p = Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                return p != null;
            }
            catch (Exception projectError)
            {
                ProjectData.SetProjectError(projectError);
                ProjectData.ClearProjectError();
                return false;
            }
        }
    }
}
