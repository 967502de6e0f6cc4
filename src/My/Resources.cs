namespace MyBackupRobo.My.Resources
{
    /// <summary>
    /// 厳密に型指定されたリソースクラス（My.Resources）。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("MyBackupRobo.My.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap backuprobo_img
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("backuprobo_img"); }
        }
    }
}
