using System.Collections.Generic;
using System.Data;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// One progress report of a background task: the step (StepCustom), the general and detail
    /// messages for the user, and whatever value the step hands over.
    /// </summary>
    public class CLS_BackgroundResponseInfo
    {
        public string StepCustom { get; set; }
        public string MssgGral { get; set; }
        public string MssgDet { get; set; }
        public DataTable TableValue { get; set; }
        public string StrValue { get; set; }
        public int IntValue { get; set; }
        public bool BoolValue { get; set; }
        public object Obj { get; set; }
        public List<object> ObjList { get; set; }
    }
}
