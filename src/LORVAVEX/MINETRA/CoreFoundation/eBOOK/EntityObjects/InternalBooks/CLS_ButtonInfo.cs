using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks
{
    /// <summary>
    /// A button of an integrator configuration's layout (table Button): what it shows and what
    /// it launches.
    /// </summary>
    public class CLS_ButtonInfo
    {
        #region Enumeraciones
        /// <summary>
        /// How the button's option is run.
        /// </summary>
        public enum eType
        {
            Program,
            MinetraBusinesProcess,
            ExecuteProcess
        }
        #endregion

        #region Propiedades
        public int Id { get; set; }
        /// <summary>
        /// The integrator configuration the button belongs to.
        /// </summary>
        public int IdConfiguracion { get; set; }
        public string ProgramName { get; set; }
        public string ProgramSectionName { get; set; }
        public string Prompt { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public int Order { get; set; }
        public CLS_OptionTypeInfo.eMinetraElement MinetraOptionType { get; set; }
        public eType ProcessType { get; set; }
        public string MinetraParameters { get; set; }
        /// <summary>
        /// The Id (as text) of the subset or option the button opens.
        /// </summary>
        public string OptionTypeId { get; set; }
        public string ExeFullPath { get; set; }
        public string ExeParameters { get; set; }
        public string IconPath { get; set; }
        #endregion
    }
}
