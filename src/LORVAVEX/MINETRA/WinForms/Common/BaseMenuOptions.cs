using System.Collections.Generic;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// Base of a satellite's menu entry point. The host's main window creates the derived class with the
    /// option key of the chosen menu entry, hands in the entry's parameters and calls PerformOption.
    /// </summary>
    public abstract class BaseMenuOptions
    {
        #region Fields

        /// <summary>
        /// Parameters of the menu entry, in the order the options catalog lists them.
        /// </summary>
        protected List<string> m_ParameterList;

        #endregion

        #region Constructors

        protected BaseMenuOptions(string keyOption)
        {
            OptionKeys = keyOption;
            m_ParameterList = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Key of the chosen menu option.
        /// </summary>
        public string OptionKeys { get; private set; }

        /// <summary>
        /// Parameters of the menu entry; a null list is kept as an empty one.
        /// </summary>
        public List<string> ParameterList
        {
            get
            {
                return m_ParameterList;
            }
            set
            {
                m_ParameterList = value ?? new List<string>();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the action of the option key.
        /// </summary>
        public abstract void PerformOption();

        #endregion
    }
}
