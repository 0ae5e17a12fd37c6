using System;
using System.Collections.Generic;
using System.Data;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Base of the process-layer access to a 69-B list (DOF publications, notifications) for
    /// CLS_VerificationLNBL: a failed step is reported through _result and ErrorList instead of an
    /// exception, as the verification steps expect.
    /// </summary>
    public abstract class CLS_VerificationListBL
    {
        #region Properties
        private List<string> errorList = new List<string>();
        public List<string> ErrorList { get => errorList; set => errorList = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the step; on failure adds Message and the exception's message to ErrorList.
        /// </summary>
        protected void Run(Action Step, string Message, ref bool _result)
        {
            Load(() => { Step(); return null; }, Message, ref _result);
        }

        /// <summary>
        /// The step's table; null on failure, with Message and the exception's message in ErrorList.
        /// </summary>
        protected DataTable Load(Func<DataTable> Step, string Message, ref bool _result)
        {
            try
            {
                DataTable DtGrid = Step();
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                ErrorList.Add(String.Format("{0}\r\n{1}", Message, e.Message));
                return null;
            }
        }
        #endregion
    }
}
