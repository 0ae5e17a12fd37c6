using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;

namespace LORVAVEX.MINETRA.WinForms.eBOOK
{
    /// <summary>
    /// Starts the program that a ribbon button of another MINETRA satellite stands for, and hands it the
    /// button's parameters and the values of the selected row.
    /// </summary>
    public class CLS_Process
    {
        #region Methods

        /// <summary>
        /// Starts the button's program: ExeFullPath when given, else ProgramName next to this program.
        /// Its command line is ExeParameters when given, else MinetraParameters, followed by one
        /// key=value argument for each entry of values.
        /// </summary>
        public void ExecuteProcess(CLS_ButtonInfo buttonInfo, Hashtable values)
        {
            string exe = string.IsNullOrEmpty(buttonInfo.ExeFullPath) ? Path.Combine(Application.StartupPath, buttonInfo.ProgramName ?? string.Empty) : buttonInfo.ExeFullPath;
            StringBuilder arguments = new StringBuilder(string.IsNullOrEmpty(buttonInfo.ExeParameters) ? buttonInfo.MinetraParameters ?? string.Empty : buttonInfo.ExeParameters);
            if (values != null)
            {
                foreach (DictionaryEntry entry in values)
                {
                    arguments.Append(" \"").Append(entry.Key).Append('=').Append(entry.Value).Append('"');
                }
            }
            Process.Start(new ProcessStartInfo(exe, arguments.ToString().Trim()) { UseShellExecute = false });
        }

        #endregion
    }
}
