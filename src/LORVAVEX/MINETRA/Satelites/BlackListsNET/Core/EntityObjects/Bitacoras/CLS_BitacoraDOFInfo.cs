/*
 * Holds one header entry with start and end times, event, status and message text, a control
 * number, a mail-sent flag, two double codes and a list of CLS_BitacoraDOFDETInfo details. Each
 * property reads and writes its private field directly, with no validation.
 */
using System;
using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras
{
    public class CLS_BitacoraDOFInfo
    {
        private int _Id;
        /// <summary>
        /// Until set, both times stay at DateTime.MinValue, which cannot be told apart from a time
        /// set to that value.
        /// </summary>
        private DateTime _FHA_INI;
        private DateTime _FHA_FIN;
        private string _Evento;
        /// <summary>
        /// Articulo and TipoAccion are doubles here, while the detail type keeps ArticuloLocal and
        /// TipoLocal as strings.
        /// </summary>
        private double _Articulo;
        private double _TipoAccion;
        private string _Estatus;
        private string _Mensaje;
        private string _NoControl;
        private bool _CorreoEnviado;
        /// <summary>
        /// The constructor leaves this list null, so a list must be assigned to Detalles before any
        /// details are added.
        /// </summary>
        private List<CLS_BitacoraDOFDETInfo> _Detalles;

        public CLS_BitacoraDOFInfo()
        {

        }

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

        public List<CLS_BitacoraDOFDETInfo> Detalles
        {
            get { return _Detalles; }
            set { _Detalles = value; }
        }

        /// <summary>
        /// Column names for the properties. Id maps to "NUM_DOC", which differs only in letter case
        /// from the detail type's "Num_Doc".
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
    }
}
