namespace MyBackupRobo
{
    public sealed class BRMachine
    {
        private BRMachine()
        {
        }

        // ==================================================
        // このPCのID（MACアドレス）
        // ==================================================
        public static string GetPcId()
        {
            return Module1.PhisicalAdd();
        }
    }
}
