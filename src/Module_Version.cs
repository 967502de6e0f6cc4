using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo
{
    [StandardModule]
    internal sealed class Module_Version
    {
        public const string APP_VERSION = "2.0.0";

        // ウィンドウタイトル（例：BackupRobo - 環境設定）
        public static string MakeTitle(string name)
        {
            return "BackupRobo - " + name;
        }
    }
}
