using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Business.Process
{
    /// <summary>
    /// Business object of the process catalogue. The processes build their
    /// CLS_LorvavexProcess_Info defaults themselves (GetProcess), so no member is read here.
    /// </summary>
    public class CLS_LorvavexProcess_BAL
    {
    }
}
