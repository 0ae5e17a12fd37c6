/*
 * Reads and writes black-list records (a primary key, a black-list id, an agent id and a "since"
 * text) in a table whose physical name is looked up through CLS_MAESTRA from BLACK_LIST_TABLE_ID.
 * The constructor takes the connection string and table name from GLOBAL.CONFIG. Delete and
 * single-record reads depend on that table name, while inserts and updates pass the table id to
 * Functions. Each row read comes back through MapperBlackList into a BlackList object. Every
 * method catches any exception and throws a new Exception carrying only a message.
 */
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA;
using System;
using System.Collections.Generic;
using System.Data;

namespace eBOOK.Kernel.Controls
{
    /// <summary>
    /// Clase que maneja las operaciones de lectura y escritura con la BD.
    /// </summary>
    sealed partial class BlackLists
    {
        /// <summary>
        /// Stays null when configuration is missing at construction, in which case DeleteBlackList
        /// returns 0 and GetBlackList throws ERR_BLC_TBL_NULL.
        /// </summary>
        private string TableName;
        private string _connectionString;

        /// <summary>
        /// Constructor de la clase BlackLists
        /// </summary>
        public BlackLists()
        {
            // Both checks guard the setup; without a configured system connection string the
            // object is built with no connection string and no table name.
            if (GLOBAL.CONFIG != null &&  !string.IsNullOrEmpty( GLOBAL.CONFIG.SystemConnectionString) )
            {
                ConnectionString(GLOBAL.CONFIG.SystemConnectionString);

                CLS_MAESTRA headeruser = new CLS_MAESTRA();

                TableName = headeruser.GetHeaderTableName(BLACK_LIST_TABLE_ID);

            }
        }

        public string ConnectionString()
        {
            return this._connectionString;
        }

        /// <summary>
        /// Cadena de conexion
        /// </summary>
        public void ConnectionString(string value)
        {
            this._connectionString = value;
        }

        /// <summary>
        /// Metodo que obtiene una lista de blacklists 
        /// </summary>
        public static DataTable GetBlackLists()
        {
            try
            {                
                // Being static, this reads GLOBAL.CONFIG directly rather than the instance
                // connection string, and resolves the table name on every call; a null
                // GLOBAL.CONFIG throws here and ends up as ERR_GET_BLACK_LISTS.
                string __tablename = new CLS_MAESTRA { ConnectionString = GLOBAL.CONFIG.SystemConnectionString }.GetHeaderTableName(BLACK_LIST_TABLE_ID.ToString());
                // The three column names and the resolved table name are passed to
                // QRY_BLACK_LISTS_FORMAT in that order.
                return SqlHelper.ExecuteDatatable(string.Format(QRY_BLACK_LISTS_FORMAT, BLC_ID, BLC_AG_ID, BLC_DESDE, __tablename), GLOBAL.CONFIG.SystemConnectionString);
            }
            catch (Exception axe)
            {
                string errMessage = string.Format(ERR_GET_BLACK_LISTS,axe.Message);
                Console.WriteLine(errMessage);

                // The original exception is not attached as an inner exception, so callers see
                // only the formatted message.
                throw new Exception(errMessage);
            }
        }

        public int InsertBlackList(BlackList blackList)
        {
            try
            {
                // A null record writes nothing and returns 0, the same value as a call that
                // affected no row.
                if (blackList != null)
                {
                    List<CLS_FieldValues> _header = new List<CLS_FieldValues>();
                    // PrimaryKeyId is not part of the field list, so the key of the new row is not
                    // set from the object.
                    _header.Add(new CLS_FieldValues(BLC_ID, blackList.BlackListId.ToString(), ModEnums.FieldType.eNumero));
                    _header.Add(new CLS_FieldValues(BLC_AG_ID, blackList.AgentId.ToString(), ModEnums.FieldType.eNumero));                    
                    // The "since" value is stored as text exactly as held on the object, with no
                    // date parsing.
                    _header.Add(new CLS_FieldValues(BLC_DESDE, blackList.BlackListSince(), ModEnums.FieldType.eTexto));                    

                    return Functions.InsertinBook(BLACK_LIST_TABLE_ID, _header, null, ConnectionString());
                }
                else
                    return 0;
            }
            catch (Exception axe)
            {
                throw new Exception(axe.Message);
            }
        }

        /// <summary>
        /// Metodo que actualiza un blacklist
        /// </summary>
        public int UpdateBlackList(BlackList blackList)
        {
            try
            {
                if (blackList != null)
                {
                    List<CLS_FieldValues> _header = new List<CLS_FieldValues>();
                    _header.Add(new CLS_FieldValues(BLC_ID, blackList.BlackListId.ToString(), ModEnums.FieldType.eNumero));
                    _header.Add(new CLS_FieldValues(BLC_AG_ID, blackList.AgentId.ToString(), ModEnums.FieldType.eNumero));                    
                    _header.Add(new CLS_FieldValues(BLC_DESDE, blackList.BlackListSince(), ModEnums.FieldType.eTexto));                    

                    // The field list matches the insert list, and the row to change is picked by
                    // PrimaryKeyId, which is passed separately rather than among the fields.
                    return Functions.UpdateinBook(BLACK_LIST_TABLE_ID, _header, null, blackList.PrimaryKeyId, ConnectionString());
                }
                else return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo que borra un registro por su código
        /// </summary>        
        public int DeleteBlackList(int black_list_id)
        {
            try
            {
                if (!string.IsNullOrEmpty(TableName))
                {
                    // The @Id parameter is matched against BLC_PK_ID, so the argument is the
                    // primary key and not BlackListId. A null scalar result converts to 0.
                    return Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format(QRY_DEL_BYID, TableName, BLC_PK_ID), ConnectionString(), "@Id", black_list_id));
                }

                return 0;
            }
            catch (Exception axe)
            {
                throw new Exception(axe.Message);
            }
        }

        /// <summary>
        /// Metodo que obtiene un BlackList por el código del mismo
        /// </summary>        
        public BlackList GetBlackList(int black_list_id)
        {
            try
            {
                // TableName is set only by the constructor, so this depends on the configuration
                // having been present when the object was created.
                if (!string.IsNullOrEmpty(TableName))
                {
                    DataTable result = SqlHelper.ExecuteDatatable(string.Format(SQL_SELECT_BY_ID, TableName), ConnectionString(), "@Id", black_list_id);

                    // Only the first row is mapped; when no row matches, the method returns null
                    // rather than throwing.
                    if (result != null && result.Rows.Count > 0)
                        return MapperBlackList(result.Rows[0]);
                    else return null;
                }
                else throw new Exception(ERR_BLC_TBL_NULL);
            }
            catch (Exception axe)
            {
                // This also rewraps the ERR_BLC_TBL_NULL exception thrown just above, keeping only
                // its message.
                throw new Exception(axe.Message);
            }
        }

        public BlackList MapperBlackList(DataRow dr)
        {
            try
            {
                if (dr != null)
                {
                    BlackList user = new BlackList();

                    // Each column is read through its string form and parsed again, so a stored 42
                    // becomes "42" and then 42. A column missing from the row makes the indexer
                    // throw, and that exception is rewrapped below.
                    if (dr[BLC_PK_ID] != null)
                        user.PrimaryKeyId = Convert.ToInt32(dr[BLC_PK_ID].ToString());

                    if (dr[BLC_ID] != null)
                        user.BlackListId = Convert.ToInt32(dr[BLC_ID].ToString());

                    if (dr[BLC_AG_ID] != null)
                        user.AgentId = Convert.ToInt32(dr[BLC_AG_ID].ToString());

                    // The "since" value is copied as the column's string form.
                    if (dr[BLC_DESDE] != null)
                        user.BlackListSince(dr[BLC_DESDE].ToString());

                    return user;
                }
                else throw new Exception(ERR_BLC_ROW_NULL);
            }
            catch (Exception axe)
            {
                throw new Exception(axe.Message);
            }
        }
    }

    /// <summary>
    /// Holds one black-list record. The integer fields start at 0 and the "since" text stays null
    /// until it is set.
    /// </summary>
    sealed class BlackList
    {
        private int _iprimarykeyid = 0;
        private int _iblacklistId = 0;
        private int _iagentid = 0;        
        private string _sblacklistsince;

        public BlackList() { }             

        public int PrimaryKeyId
        {
            get 
            {
                return this._iprimarykeyid;
            }
            set 
            {
                this._iprimarykeyid = value;    
            }
        }

        public int BlackListId
        {
            get 
            {
                return this._iblacklistId;
            }
            set 
            {
                this._iblacklistId = value;    
            }
        }

        public int AgentId
        {
            get 
            {
                return this._iagentid;
            }
            set 
            {
                this._iagentid = value;    
            }
        }

        /// <summary>
        /// This getter and the setter below form a method pair rather than a property, and both the
        /// mapper and the insert and update field lists go through them.
        /// </summary>
        public string BlackListSince()
        {
            return _sblacklistsince;
        }

        public void BlackListSince(string sBlackListSince)
        {
            this._sblacklistsince = sBlackListSince;
        }

        public sealed class Details
        {
            public Details() { }
        }
    }
}
