using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// What the host's installer needs from a module (an add-on assembly): its name, description,
    /// icon and documentation url, and the books it brings (GetDefaultBookStruct).
    /// ExecuteAssemblyBookStructure creates or completes those books in the system database
    /// (GLOBAL.CONFIG.CONN_STRING_BOOK) and registers them under the module; a module overrides
    /// it to install the rest of what it needs after calling this one.
    /// </summary>
    public abstract class CLS_AssemblyStructure
    {
        #region Clases
        /// <summary>
        /// Name, description and icon of the module's assembly, read from the assembly itself.
        /// </summary>
        public class CLS_ArtifactInfo
        {
            public string AssemblyName { get; set; }
            public string AssemblyDescription { get; set; }
            public Image ICO_AssemblyIcon { get; set; }
        }
        #endregion

        #region Campos
        private CLS_ArtifactInfo _Artifact;
        #endregion

        #region Constructores
        protected CLS_AssemblyStructure()
        {
            ProgressTable = new DataTable("Progress");
            ProgressTable.Columns.Add("Step", typeof(int));
            ProgressTable.Columns.Add("Description", typeof(string));
            ProgressTable.Columns.Add("Status", typeof(string));
            ProgressTable.Columns.Add("Percent", typeof(int));
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Raised with the percentage done (0-100) as the books are installed.
        /// </summary>
        public event Action<int> ProgressPercent;
        #endregion

        #region Propiedades
        /// <summary>
        /// One row per installed book (Step, Description, Status, Percent), filled while
        /// ExecuteAssemblyBookStructure runs, for a progress window to show.
        /// </summary>
        public DataTable ProgressTable { get; private set; }

        /// <summary>
        /// The module's assembly: its simple name, its AssemblyDescription (or AssemblyTitle, or the
        /// name) and the icon Windows shows for its file.
        /// </summary>
        public CLS_ArtifactInfo ArtifactAssemblyBookStructure
        {
            get
            {
                if (_Artifact == null)
                {
                    Assembly assembly = GetType().Assembly;
                    AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));
                    AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
                    string name = assembly.GetName().Name;
                    _Artifact = new CLS_ArtifactInfo
                    {
                        AssemblyName = name,
                        AssemblyDescription = description != null && !string.IsNullOrEmpty(description.Description) ? description.Description : (title != null && !string.IsNullOrEmpty(title.Title) ? title.Title : name),
                        ICO_AssemblyIcon = string.IsNullOrEmpty(assembly.Location) ? null : Icon.ExtractAssociatedIcon(assembly.Location)?.ToBitmap()
                    };
                }
                return _Artifact;
            }
        }
        #endregion

        #region Metodos
        public abstract string GetAssemblyName();

        public virtual string GetAssemblyDescription()
        {
            return ArtifactAssemblyBookStructure.AssemblyDescription;
        }

        public virtual Image GetAssemblyIcon()
        {
            return ArtifactAssemblyBookStructure.ICO_AssemblyIcon;
        }

        public virtual string GetAssemblyUrl()
        {
            return string.Empty;
        }

        public abstract List<CLS_BookStructure> GetDefaultBookStruct();

        /// <summary>
        /// Creates or completes every book of GetDefaultBookStruct: its catalogue row, its header
        /// and detail tables and its template (CLS_BookStructureDAL.VerifyBookStruct), and
        /// registers it under the structure's assembly (CLS_AppExtAssemblyBookConfig). A book
        /// already in the catalogue keeps its row and tables; only the columns it lacks are added.
        /// Returns how many books were created or changed (0 when everything was in place).
        /// </summary>
        public virtual int ExecuteAssemblyBookStructure()
        {
            List<CLS_BookStructure> structures = GetDefaultBookStruct() ?? new List<CLS_BookStructure>();
            int changed = 0;
            ProgressTable.Rows.Clear();
            RaiseProgress(0);
            for (int i = 0; i < structures.Count; i++)
            {
                CLS_BookStructure structure = structures[i];
                if (structure == null || structure.Book == null)
                {
                    continue;
                }
                DataRow step = ProgressTable.Rows.Add(i + 1, structure.Book.Name, "En proceso", 0);
                string assemblyName = string.IsNullOrEmpty(structure.AssemblyName) ? GetAssemblyName() : structure.AssemblyName;
                bool hasChanges = false;

                structure.Book.IsForModule = true;
                structure.Book.ModuleName = assemblyName;
                if (structure.Template == null)
                {
                    structure.Template = new CLS_Template { Description = structure.TemplateName };
                }
                structure.Template.TemplateType = CLS_TemplateInfo.eType.Forms;

                CLS_BookStructureDAL dal = new CLS_BookStructureDAL { ConnectionString = GLOBAL.CONFIG.CONN_STRING_BOOK };
                int templateId = dal.VerifyBookStruct(structure.Book, structure.Template, ref hasChanges);
                CLS_AppExtAssemblyBookConfig.RegisterBookStruct(assemblyName, templateId, structure);
                if (hasChanges)
                {
                    changed++;
                }

                int percent = (i + 1) * 100 / structures.Count;
                step["Status"] = hasChanges ? "Actualizado" : "Sin cambios";
                step["Percent"] = percent;
                RaiseProgress(percent);
            }
            return changed;
        }

        private void RaiseProgress(int percent)
        {
            Action<int> handler = ProgressPercent;
            if (handler != null)
            {
                handler(percent);
            }
        }
        #endregion
    }
}
