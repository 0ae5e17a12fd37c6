using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;

namespace LORVAVEX.PROCNASA
{
    /// <summary>
    /// The process-wide state the host and the satellite share: the configuration read at sign-in
    /// (CONFIG), the signed-in user (gUsuario), the corporate configuration (CONFIG_CORP) and the
    /// system parameters (gPARAMETRICA). The host sets CONFIG before it calls the satellite.
    /// </summary>
    public static class GLOBAL
    {
        #region "Variables"
        public static CLS_Config99 CONFIG;
        public static CLS_USUARIO gUsuario;
        public static CLS_ConfigCorp CONFIG_CORP;
        public static CLS_Parametrica gPARAMETRICA = new CLS_Parametrica();
        #endregion

        #region "Textos de pasos en segundo plano"
        /// <summary>
        /// Step names a background task puts in CLS_BackgroundResponseInfo.StepCustom.
        /// </summary>
        public static class BACKGROUND_STEPS_TEXTS
        {
            public const string INIT_PROCESS = "INIT_PROCESS";
            public const string INIT_PERSISTENCE = "INIT_PERSISTENCE";
            public const string CUSTOM = "CUSTOM";
        }
        #endregion
    }
}
