using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF
{
    /// <summary>
    /// Book the DOF 69-B list is imported into (LN.TB_ART_RFC_DOF_CABECERA). With CHK (install)
    /// the fields are a fixed list; otherwise they come from the layout map the download job
    /// saved (LN69_Map rows: NameForManual, Type, Lenght), the same map ImportarCSVLN fills the
    /// table from.
    /// </summary>
    public class CLS_LN69BDOFBAL
    {
        #region Constants
        public const string BookName = "LN.TB_ART_RFC_DOF_CABECERA";
        private const string BookDescription = "Lista DOF 69-B";
        private const string LayoutFile = "XML_LN_DOF69B.txt";
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        private bool _CHK;
        private readonly string m_BookName;
        private readonly string m_BookDescription;
        private readonly string m_LayoutFile;
        #endregion

        #region Constructors
        public CLS_LN69BDOFBAL()
            : this(BookName, BookDescription, LayoutFile)
        {
        }

        /// <summary>
        /// Another 69-B list imported the same way (the notifications).
        /// </summary>
        protected CLS_LN69BDOFBAL(string BookName, string BookDescription, string LayoutFile)
        {
            m_BookName = BookName;
            m_BookDescription = BookDescription;
            m_LayoutFile = LayoutFile;
        }
        #endregion

        #region Properties
        /// <summary>
        /// True selects the fixed field list; false, the downloaded layout.
        /// </summary>
        public bool CHK
        {
            get { return _CHK; }
            set { _CHK = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Columns every imported list has besides the layout's: who captured it and when, the
        /// row number and the mass-capture fields ImportarCSVLN leaves empty.
        /// </summary>
        private static List<string> ImportColumns()
        {
            return new List<string>()
            {
                CLS_BookFieldsBuilder.Header("CapturoProyecto", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("iniciales", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("No", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("NF", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("IdCapturaMasiva", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("NA", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default)
            };
        }

        /// <summary>
        /// Fixed fields of the list.
        /// </summary>
        private List<string> FixedColumns()
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header("RFC", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, "13"),
                CLS_BookFieldsBuilder.Header("NombreContribuyente", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header("Situacion", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Medium),
                CLS_BookFieldsBuilder.Header("NumeroOficio", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Medium)
            };
            list.AddRange(ListColumns());
            return list;
        }

        /// <summary>
        /// Fixed fields of this list only: the dates of the office and of its publication.
        /// </summary>
        protected virtual List<string> ListColumns()
        {
            return new List<string>()
            {
                CLS_BookFieldsBuilder.Header("FechaOficio", CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("FechaPublicacionDOF", CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None)
            };
        }

        /// <summary>
        /// Fields of the layout map in DirDescargaXML: varchar (its length, MAX or above 4000 as
        /// free text), date and bit.
        /// </summary>
        private List<string> LayoutColumns(string OriginalConnection)
        {
            CLS_ConfiguracionLNBAL config = new CLS_ConfiguracionLNBAL();
            if (!string.IsNullOrEmpty(OriginalConnection))
            {
                config.ConnectionString = OriginalConnection;
            }
            CLS_ConfiguracionLNInfo configInfo = config.GetGeneralConfigInfo();
            if (configInfo == null || string.IsNullOrEmpty(configInfo.DirDescargaXML))
            {
                throw new Exception("No están configuradas las carpetas de descarga de Listas Negras.");
            }
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(configInfo.DirDescargaXML, m_LayoutFile));
            List<string> list = new List<string>();
            foreach (DataRow row in ds.Tables["LN69_Map"].Rows)
            {
                string name = row["NameForManual"].ToString();
                string type = row["Type"].ToString().ToUpper();
                string length = row["Lenght"].ToString().ToUpper();
                if (type == "DATE")
                {
                    list.Add(CLS_BookFieldsBuilder.Header(name, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None));
                }
                else if (type == "BIT")
                {
                    list.Add(CLS_BookFieldsBuilder.Header(name, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None));
                }
                else if (length == "MAX" || string.IsNullOrEmpty(length) || Convert.ToInt32(length) > 4000)
                {
                    list.Add(CLS_BookFieldsBuilder.Header(name, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None));
                }
                else
                {
                    list.Add(CLS_BookFieldsBuilder.Header(name, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, length));
                }
            }
            return list;
        }

        /// <summary>
        /// Obtiene la estructura del libro de la lista
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName, string OriginalConnection)
        {
            List<string> list = ImportColumns();
            list.AddRange(CHK ? FixedColumns() : LayoutColumns(OriginalConnection));
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, m_BookName, m_BookDescription, TemplateVersion, list);
        }
        #endregion
    }
}
