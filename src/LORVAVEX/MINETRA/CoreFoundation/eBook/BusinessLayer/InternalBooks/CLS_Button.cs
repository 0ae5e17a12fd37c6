/*
 * Reads and writes rows of the Button table. FindBy selects the buttons that match a
 * configuration, program, section and prompt, and maps each row into a CLS_ButtonInfo. Save
 * inserts or updates one button depending on its Id, and UploadIconImageFile stores a file's bytes
 * on an existing row. Each call resolves its connection through CLS_MAESTRA.GetConnectionString
 * from the ConnectionString property, so that property must be set before the call to target
 * another database. Null program, section and prompt become empty strings both when saving and
 * when searching, so a button saved with a null prompt is found again by a search with a null
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// The buttons of the integrator configurations' layouts (table Button of the system
    /// database).
    /// </summary>
    public class CLS_Button
    {
        #region Constantes
        /// <summary>
        /// Column list used by FindBy's SELECT. Rows are read by column name, so the order here has
        /// no effect. Icon is not listed, so FindBy never loads the stored image bytes.
        /// </summary>
        private const string Columns = "Id, IdConfiguracion, ProgramName, ProgramSectionName, Prompt, Description, Enabled, Orden, MinetraOptionType, ProcessType, MinetraParameters, OptionTypeId, ExeFullPath, ExeParameters, IconPath";
        #endregion

        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The buttons of the same configuration with the same program, section and prompt.
        /// </summary>
        public List<CLS_ButtonInfo> FindBy(CLS_ButtonInfo Button)
        {
            // All four conditions must match exactly. Nulls are sent as empty strings, matching
            // what Save writes, because a SQL equality against NULL would find nothing.
            DataTable table = SqlHelper.ExecuteDatatable("SELECT " + Columns + " FROM Button WHERE IdConfiguracion = @IdConfiguracion AND ProgramName = @ProgramName AND ProgramSectionName = @ProgramSectionName AND Prompt = @Prompt",
                CLS_MAESTRA.GetConnectionString(ConnectionString), "@IdConfiguracion", Button.IdConfiguracion, "@ProgramName", Button.ProgramName ?? string.Empty,
                "@ProgramSectionName", Button.ProgramSectionName ?? string.Empty, "@Prompt", Button.Prompt ?? string.Empty);
            List<CLS_ButtonInfo> buttons = new List<CLS_ButtonInfo>();
            foreach (DataRow row in table.Rows)
            {
                // A DBNull Enabled reads as false and a DBNull Orden as 0. Convert.ToString turns
                // DBNull text columns into empty strings, not null. Enum.Parse throws when
                // MinetraOptionType or ProcessType holds empty or unknown text, which aborts the
                // whole search.
                buttons.Add(new CLS_ButtonInfo
                {
                    Id = Convert.ToInt32(row["Id"]),
                    IdConfiguracion = Convert.ToInt32(row["IdConfiguracion"]),
                    ProgramName = Convert.ToString(row["ProgramName"]),
                    ProgramSectionName = Convert.ToString(row["ProgramSectionName"]),
                    Prompt = Convert.ToString(row["Prompt"]),
                    Description = Convert.ToString(row["Description"]),
                    Enabled = row["Enabled"] != DBNull.Value && Convert.ToBoolean(row["Enabled"]),
                    Order = row["Orden"] == DBNull.Value ? 0 : Convert.ToInt32(row["Orden"]),
                    MinetraOptionType = (CLS_OptionTypeInfo.eMinetraElement)Enum.Parse(typeof(CLS_OptionTypeInfo.eMinetraElement), Convert.ToString(row["MinetraOptionType"])),
                    ProcessType = (CLS_ButtonInfo.eType)Enum.Parse(typeof(CLS_ButtonInfo.eType), Convert.ToString(row["ProcessType"])),
                    MinetraParameters = Convert.ToString(row["MinetraParameters"]),
                    OptionTypeId = Convert.ToString(row["OptionTypeId"]),
                    ExeFullPath = Convert.ToString(row["ExeFullPath"]),
                    ExeParameters = Convert.ToString(row["ExeParameters"]),
                    IconPath = Convert.ToString(row["IconPath"])
                });
            }
            // An empty list, not null, when nothing matches.
            return buttons;
        }

        /// <summary>
        /// Adds the button (Id 0) or updates it. Returns its Id.
        /// </summary>
        public int Save(CLS_ButtonInfo Button)
        {
            string connectionString = CLS_MAESTRA.GetConnectionString(ConnectionString);
            // Name/value pairs shared by both statements; the INSERT does not use @Id. Enums are
            // stored as their names, which is the form FindBy parses back.
            object[] values =
            {
                "@Id", Button.Id, "@IdConfiguracion", Button.IdConfiguracion, "@ProgramName", Button.ProgramName ?? string.Empty, "@ProgramSectionName", Button.ProgramSectionName ?? string.Empty,
                "@Prompt", Button.Prompt ?? string.Empty, "@Description", Button.Description, "@Enabled", Button.Enabled, "@Orden", Button.Order,
                "@MinetraOptionType", Button.MinetraOptionType.ToString(), "@ProcessType", Button.ProcessType.ToString(), "@MinetraParameters", Button.MinetraParameters,
                "@OptionTypeId", Button.OptionTypeId, "@ExeFullPath", Button.ExeFullPath, "@ExeParameters", Button.ExeParameters, "@IconPath", Button.IconPath
            };
            // Any positive Id updates that row; an Id of 0 or below inserts a new one.
            if (Button.Id > 0)
            {
                SqlHelper.ExecuteNonQuery("UPDATE Button SET IdConfiguracion = @IdConfiguracion, ProgramName = @ProgramName, ProgramSectionName = @ProgramSectionName, Prompt = @Prompt, Description = @Description, " +
                    "Enabled = @Enabled, Orden = @Orden, MinetraOptionType = @MinetraOptionType, ProcessType = @ProcessType, MinetraParameters = @MinetraParameters, OptionTypeId = @OptionTypeId, " +
                    "ExeFullPath = @ExeFullPath, ExeParameters = @ExeParameters, IconPath = @IconPath WHERE Id = @Id", connectionString, values);
                return Button.Id;
            }
            // SCOPE_IDENTITY returns the identity created by this INSERT in the same batch. It is
            // written back into the caller's object, so saving the same object a second time
            // updates the row instead of inserting it again.
            Button.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO Button (IdConfiguracion, ProgramName, ProgramSectionName, Prompt, Description, Enabled, Orden, MinetraOptionType, ProcessType, MinetraParameters, OptionTypeId, ExeFullPath, ExeParameters, IconPath) " +
                "VALUES (@IdConfiguracion, @ProgramName, @ProgramSectionName, @Prompt, @Description, @Enabled, @Orden, @MinetraOptionType, @ProcessType, @MinetraParameters, @OptionTypeId, @ExeFullPath, @ExeParameters, @IconPath); SELECT SCOPE_IDENTITY()",
                connectionString, values));
            return Button.Id;
        }

        /// <summary>
        /// Stores the icon file's content as the button's icon.
        /// </summary>
        public void UploadIconImageFile(int Id, string Path, string User)
        {
            // The file is read before the statement runs, so a missing or unreadable file throws
            // and leaves the row untouched. IconPath is overwritten with the given path.
            SqlHelper.ExecuteNonQuery("UPDATE Button SET Icon = @Icon, IconPath = @IconPath, LastUser = @LastUser WHERE Id = @Id", CLS_MAESTRA.GetConnectionString(ConnectionString),
                "@Icon", File.ReadAllBytes(Path), "@IconPath", Path, "@LastUser", User, "@Id", Id);
        }
        #endregion
    }
}
