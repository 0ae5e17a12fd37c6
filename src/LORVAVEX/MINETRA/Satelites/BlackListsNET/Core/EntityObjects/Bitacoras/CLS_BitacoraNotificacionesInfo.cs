/*
 * Holds one notification header entry: start and end times, event, status and message text, a
 * control number, a mail-sent flag, two double codes, and a list of
 * CLS_BitacoraNotificacionesDETInfo details. Every property is a direct get and set over its
 * private field, with no validation or derived values. The nested FieldNames class pairs each
 * scalar property with a column name.
 */
using System;
using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras
{
    public class CLS_BitacoraNotificacionesInfo
    {
        #region Propiedades
        private int _Id;
        /// <summary>
        /// Unset times remain DateTime.MinValue, so an entry that has not finished cannot be told
        /// apart by FHA_FIN alone.
        /// </summary>
        private DateTime _FHA_INI;
        private DateTime _FHA_FIN;
        private string _Evento;
        /// <summary>
        /// Articulo and TipoAccion are stored as doubles, unlike the string ArticuloLocal and
        /// TipoLocal in the detail type.
        /// </summary>
        private double _Articulo;
        private double _TipoAccion;
        private string _Estatus;
        private string _Mensaje;
        private string _NoControl;
        private bool _CorreoEnviado;
        /// <summary>
        /// Stays null until assigned, so code adding details must create the list first.
        /// </summary>
        private List<CLS_BitacoraNotificacionesDETInfo> _Detalles;
        #endregion


        #region Constructor
        /// <summary>
        /// Sets nothing, so every field starts at its type default: 0, DateTime.MinValue, false or
        /// null.
        /// </summary>
        public CLS_BitacoraNotificacionesInfo()
        {

        }
        #endregion
        

        #region Getters, Setters

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public DateTime FHA_INI
        {
            get { return _FHA_INI; }
            set { _FHA_INI = value; }
        }

        public DateTime FHA_FIN
        {
            get { return _FHA_FIN; }
            set { _FHA_FIN = value; }
        }

        public string Evento
        {
            get { return _Evento; }
            set { _Evento = value; }
        }

        public double Articulo
        {
            get { return _Articulo; }
            set { _Articulo = value; }
        }

        public double TipoAccion
        {
            get { return _TipoAccion; }
            set { _TipoAccion = value; }
        }

        public string Estatus
        {
            get { return _Estatus; }
            set { _Estatus = value; }
        }

        public string Mensaje
        {
            get { return _Mensaje; }
            set { _Mensaje = value; }
        }

        public string NoControl
        {
            get { return _NoControl; }
            set { _NoControl = value; }
        }

        public bool CorreoEnviado
        {
            get { return _CorreoEnviado; }
            set { _CorreoEnviado = value; }
        }

        public List<CLS_BitacoraNotificacionesDETInfo> Detalles
        {
            get { return _Detalles; }
            set { _Detalles = value; }
        }
        #endregion

        #region FieldNames

        /// <summary>
        /// Column names for the scalar properties; Detalles has none. Id maps to "NUM_DOC", which
        /// differs in case from the detail type's "Num_Doc".
        /// </summary>
        public class FieldNames
        {
            public const string Id = "NUM_DOC";
            public const string FHA_INI = "FHA_INI";
            public const string FHA_FIN = "FHA_FIN";
            public const string Evento = "Evento";
            public const string Articulo = "Articulo";
            public const string TipoAccion = "TipoAccion";
            public const string Estatus = "Estatus";
            public const string Mensaje = "Mensaje";
            public const string NoControl = "NoControl";
            public const string CorreoEnviado = "CorreoEnviado";
        }
        #endregion
    }
}
