namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Steps of a send that a form follows: start, finish (with the table it produced) and a
    /// refresh of the object count.
    /// </summary>
    public static class BackgroundCallBackFlag
    {
        public const string SEND_START = "SEND_START";
        public const string SEND_FINISH = "SEND_FINISH";
        public const string UPDATE_OBJCOUNT = "UPDATE_OBJCOUNT";
    }
}
