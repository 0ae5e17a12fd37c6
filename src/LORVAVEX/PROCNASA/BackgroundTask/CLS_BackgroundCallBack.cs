using System;
using System.Threading;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Runs a task's work on its own thread and hands its progress reports to the subscribers of
    /// GralCallBack. Reports are raised on the thread that fires them; a form that shows them must
    /// marshal to its own thread.
    /// </summary>
    public class CLS_BackgroundCallBack
    {
        public event EventHandler<CLS_BackgroundResponse> GralCallBack;

        /// <summary>
        /// Raises GralCallBack with the report.
        /// </summary>
        public void FireEvent(CLS_BackgroundResponseInfo response)
        {
            EventHandler<CLS_BackgroundResponse> handler = GralCallBack;
            if (handler != null)
            {
                handler(this, new CLS_BackgroundResponse(response));
            }
        }

        /// <summary>
        /// Starts the thread as a background thread, so that it does not keep the process alive.
        /// </summary>
        public void RunMethod(Thread thread)
        {
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
