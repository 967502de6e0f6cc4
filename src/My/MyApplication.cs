using System;
using Microsoft.VisualBasic.ApplicationServices;

namespace MyBackupRobo.My
{
    /// <summary>
    /// Visual Basic application framework: the start of the program. The main window is the
    /// default instance MyProject.Forms.Form1, which Module1, Module2 and Form3 reach by that name.
    /// </summary>
    internal class MyApplication : WindowsFormsApplicationBase
    {
        [STAThread]
        internal static void Main(string[] args)
        {
            MyProject.Application.Run(args);
        }

        public MyApplication()
            : base(AuthenticationMode.Windows)
        {
            IsSingleInstance = false;
            EnableVisualStyles = true;
            SaveMySettingsOnExit = true;
            ShutdownStyle = ShutdownMode.AfterMainFormCloses;
        }

        protected override void OnCreateMainForm()
        {
            MainForm = MyProject.Forms.Form1;
        }
    }

    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
    }

    [Microsoft.VisualBasic.HideModuleName()]
    internal static class MySettingsProperty
    {
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
