// Stand-in for the product's setup program (BackupRoboSetup.exe), the file that the
// update server hands out and ModuleUpdate.StartInstaller starts after the signature check.
// It installs nothing: it only records that it was started, with the date and its
// arguments, as one line appended to $XDG_DATA_HOME/InstallerStandIn/ran.log
// ($XDG_DATA_HOME defaults to $HOME/.local/share), and exits 0.
// Built by stubs/servers/build.sh.
using System;
using System.IO;

internal static class InstallerStandIn
{
    private static int Main(string[] args)
    {
        string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        if (string.IsNullOrEmpty(dataHome))
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            if (string.IsNullOrEmpty(home))
            {
                home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
            dataHome = Path.Combine(home, ".local", "share");
        }

        string dir = Path.Combine(dataHome, "InstallerStandIn");
        Directory.CreateDirectory(dir);

        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss zzz")
            + "\tBackupRoboSetup.exe ran\targs: [" + string.Join("] [", args) + "]"
            + Environment.NewLine;
        File.AppendAllText(Path.Combine(dir, "ran.log"), line);
        return 0;
    }
}
