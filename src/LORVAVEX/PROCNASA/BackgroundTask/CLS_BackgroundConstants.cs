namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Step names of the download tasks, put in CLS_BackgroundResponseInfo.StepCustom and compared
    /// with it. Each value is its own name, so that every step is told apart.
    /// </summary>
    public static class CLS_BackgroundConstants
    {
        public const string dff = "dff";
        public const string diq = "diq";
        public const string dja = "dja";
        public const string djb = "djb";
        public const string djc = "djc";
        public const string djd = "djd";
        public const string dje = "dje";
        public const string djf = "djf";
        public const string dji = "dji";
        public const string djj = "djj";
        public const string dlq = "dlq";
        public const string dln = "dln";
        public const string dlo = "dlo";
        public const string mqy = "mqy";
    }
}
