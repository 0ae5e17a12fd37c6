using System;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// The event data of CLS_BackgroundCallBack.GralCallBack: the report that was fired.
    /// </summary>
    public class CLS_BackgroundResponse : EventArgs
    {
        public CLS_BackgroundResponse(CLS_BackgroundResponseInfo response)
        {
            Response = response;
        }

        public CLS_BackgroundResponseInfo Response { get; private set; }
    }
}
