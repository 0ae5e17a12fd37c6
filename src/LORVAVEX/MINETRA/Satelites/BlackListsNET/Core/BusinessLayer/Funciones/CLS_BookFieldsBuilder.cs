/*
 * Turns lists of field entries into a book structure for the eBook host. Header and Detail encode
 * a field as a 12-slot comma string through Entry, and BookStructure passes the list to Build,
 * which splits each entry back into slots by position and fills one CLS_Template_Fields per entry
 * in list order. Since Build splits on every comma, names, lengths and default values must not
 * contain one, or the later slots shift.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones
{
    /// <summary>
    /// Builds a book's field collection from entries of 12 comma-separated slots, the layout
    /// CLS_Articulo69BAL.GetFieldCollectionStructure uses: 0 field name, 1 description, 2 datatype,
    /// 3 length or None, 4 hidden, 5 mandatory, 6 base field or None, 7 multiline, 8 read-only,
    /// 9 e-mail, 10 default value, 11 section (EMISOR_WORD header, DETALLE_WORD detail).
    /// </summary>
    public static class CLS_BookFieldsBuilder
    {
        #region Metodos
        /// <summary>
        /// Header entry of a field with the given datatype and length (None for no length).
        /// </summary>
        public static string Header(string FieldName, string DataType, string Length)
        {
            // EMISOR_WORD in slot 11 makes Build give the field section 'E'.
            return Entry(FieldName, DataType, Length, CLS_TemplateDatatypes.EMISOR_WORD);
        }

        /// <summary>
        /// Detail entry of a field with the given datatype and length (None for no length).
        /// </summary>
        public static string Detail(string FieldName, string DataType, string Length)
        {
            // DETALLE_WORD in slot 11 makes Build give the field section 'D'.
            return Entry(FieldName, DataType, Length, CLS_TemplateDatatypes.DETALLE_WORD);
        }

        private static string Entry(string FieldName, string DataType, string Length, string Section)
        {
            // The field name fills both the name and description slots; hidden, mandatory,
            // multiline, read-only and e-mail are always FALSE_WORD, base field None and default
            // value empty, so only datatype, length and section vary.
            return string.Join(",", new string[] { FieldName, FieldName, DataType, Length, CLS_TemplateDatatypes.FALSE_WORD, CLS_TemplateDatatypes.FALSE_WORD, CLS_TemplateDatatypes.None, CLS_TemplateDatatypes.FALSE_WORD, CLS_TemplateDatatypes.FALSE_WORD, CLS_TemplateDatatypes.FALSE_WORD, string.Empty, Section });
        }

        /// <summary>
        /// Places the fields one under the other (Y 25, 45, 65 …, TabIndex 5, 10, 15 …).
        /// </summary>
        private static CLS_Template_Field_Collection Build(List<string> Entries)
        {
            CLS_Template_Field_Collection TemplateCollection = new CLS_Template_Field_Collection();
            // Both counters are increased before use, so the first field lands at Y 25 with
            // TabIndex 5.
            int PosY = 5;
            int TabIndex = 0;

            foreach (string item in Entries)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arr = item.Split(',');

                PosY += 20;
                TabIndex += 5;

                Field.Coord_X = 5;
                Field.Coord_Y = PosY;
                Field.TabIndex = TabIndex;
                // A flag is true only when its slot equals TRUE_WORD exactly; any other text reads
                // as false.
                Field.Hide = arr[4] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.isMandatory = arr[5] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.FieldName = arr[0];
                Field.Description = arr[1];
                // A datatype matching none of these cases leaves FieldType at whatever
                // CLS_Template_Fields starts with.
                switch (arr[2])
                {
                    case CLS_TemplateDatatypes.Alfanumeric_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Alfanumeric_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Date_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Date_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Numeric_DATATYPE:
                        Field.FieldType = CLS_TemplateDatatypes.Numeric_DATATYPE_FIELD;
                        Field.Letter = string.Empty;
                        break;
                    case CLS_TemplateDatatypes.Money_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Money_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Text_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Text_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Boolean_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Boolean_DATATYPE_FIELD; break;
                }
                int length = 0;
                // With None the length stays 0 and Field.Length is not set; any other text must
                // parse as an integer or Convert.ToInt32 throws.
                if (arr[3] != CLS_TemplateDatatypes.None)
                {
                    length = Convert.ToInt32(arr[3]);
                    Field.Length = length;
                }
                // The base field is parsed only when the slot is not None.
                if (arr[6] != CLS_TemplateDatatypes.None) Field.BaseField = Convert.ToInt32(arr[6]);

                Field.MultiLine = arr[7] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.IsEmail = arr[9] == CLS_TemplateDatatypes.TRUE_WORD;
                // Width is the length clamped to 112..500: length 13 gives 112, 300 gives 300,
                // 8000 gives 500, and no length (0) gives 112.
                Field.Width = (length > 112) ? (length > 500 ? 500 : length) : 112;
                Field.Read_Only = arr[8] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.DefaultValue = arr[10];
                // A section that is neither word leaves SectionType and ActualizaChecka unset.
                if (arr[11] == CLS_TemplateDatatypes.EMISOR_WORD) { Field.SectionType = 'E'; Field.ActualizaChecka = true; }
                else if (arr[11] == CLS_TemplateDatatypes.DETALLE_WORD) { Field.SectionType = 'D'; Field.ActualizaChecka = true; }

                TemplateCollection.Add(Field);
            }
            return TemplateCollection;
        }

        /// <summary>
        /// Book structure of a book of this satellite, with the fields given.
        /// </summary>
        public static CLS_BookStructure BookStructure(string AssemblyName, string BookName, string Description, string Version, List<string> Entries)
        {
            CLS_BookInfo BookInfo = new CLS_BookInfo();
            // Folios start at 1 and the last user is the global logged-in user's login.
            BookInfo.ActualFolio = 1;
            BookInfo.InitialFolio = 1;
            BookInfo.LastUser = LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login;
            BookInfo.Name = BookName;
            BookInfo.Description = Description;
            // The header table name is the book name itself.
            BookInfo.HeaderTableName = BookName;
            BookInfo.Status = CLS_BookInfo.eStatus.Actived;

            CLS_Template Template = new CLS_Template();
            Template.Description = BookName;
            // The template is described by the book name, not by the Description parameter.
            Template.Fields = Build(Entries);
            Template.Version = Version;

            return new CLS_BookStructure(AssemblyName, BookInfo, BookName, Template);
        }
        #endregion
    }
}
