/*
 * Holds one Artículo record as a plain bag of values, together with the column names used with it.
 * Every property is a pass-through get/set over its own private field. There are no checks,
 * parsing or change tracking, so whatever a caller stores comes back unchanged. The nested
 * FielNames class lists one string constant per property, 21 in all. Each constant's text equals
 * its property name, except Id, which maps to the column NUM_DOC. A property and its column can
 * therefore be paired by name.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Objeto que contiene la información del Artículo.
    /// </summary>
    public class CLS_Articulo69Info
    {
        #region PROPIEDADES
        /// <summary>
        /// None of these fields is initialised here. Until set, the int reads 0, the strings read
        /// null, the bools read false and the DateTime fields read DateTime.MinValue.
        /// </summary>
        private int id;
        private string rfc;
        private string razonSocial;
        private string tipo;
        private string persona;
        /// <summary>
        /// FechaInicial, FechaPublicacion, FechaListaSAT and FechaActualizacionLista hold dates as
        /// text. No format is enforced, and comparing them compares strings, not dates.
        /// FechaValidacionRFC and FechaInicialCorregida are real DateTime values.
        /// </summary>
        private string fechaInicial;
        private string fechaPublicacion;
        private string fechaListaSAT;
        private string fechaActualizacionLista;
        private DateTime fechaValidacionRFC;
        private string estatusInvestigacion;
        private string origen;
        /// <summary>
        /// Monto is kept as a string, so any arithmetic on it needs an explicit parse by the
        /// caller.
        /// </summary>
        private string monto;
        private string motivo;
        private string entidadFederativa;
        private bool warning;
        private string valorOriginal;
        private DateTime fechaInicialCorregida;
        private string usuarioCambioEstatus;
        private string estatusInvestigacionGeneral;
        private string usuarioCambioEstatusGeneral;
        public int Id { get => id; set => id = value; }
        public string RFC { get => rfc; set => rfc = value; }
        public string RazonSocial { get => razonSocial; set => razonSocial = value; }
        public string Tipo { get => tipo; set => tipo = value; }
        public string Persona { get => persona; set => persona = value; }
        public string FechaInicial { get => fechaInicial; set => fechaInicial = value; }
        public string FechaPublicacion { get => fechaPublicacion; set => fechaPublicacion = value; }
        public string FechaListaSAT { get => fechaListaSAT; set => fechaListaSAT = value; }
        public string FechaActualizacionLista { get => fechaActualizacionLista; set => fechaActualizacionLista = value; }
        public DateTime FechaValidacionRFC { get => fechaValidacionRFC; set => fechaValidacionRFC = value; }
        public string EstatusInvestigacion { get => estatusInvestigacion; set => estatusInvestigacion = value; }
        public string Origen { get => origen; set => origen = value; }
        public string Monto { get => monto; set => monto = value; }
        public string Motivo { get => motivo; set => motivo = value; }
        public string EntidadFederativa { get => entidadFederativa; set => entidadFederativa = value; }
        public bool Warning { get => warning; set => warning = value; }
        public string ValorOriginal { get => valorOriginal; set => valorOriginal = value; }
        public DateTime FechaInicialCorregida { get => fechaInicialCorregida; set => fechaInicialCorregida = value; }
        public string UsuarioCambioEstatus { get => usuarioCambioEstatus; set => usuarioCambioEstatus = value; }
        public string EstatusInvestigacionGeneral { get => estatusInvestigacionGeneral; set => estatusInvestigacionGeneral = value; }
        public string UsuarioCambioEstatusGeneral { get => usuarioCambioEstatusGeneral; set => usuarioCambioEstatusGeneral = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla correspondiente.
        /// </summary>
        public class FielNames
        {
            /// <summary>
            /// These are const strings, so their values are copied into every compiled caller.
            /// Changing a column name here means rebuilding those callers before they use the new
            /// text. Id is the only property whose column name differs from its own name.
            /// </summary>
            public const string Id = "NUM_DOC";
            public const string RFC = "RFC";
            public const string RazonSocial = "RazonSocial";
            public const string Tipo = "Tipo";
            public const string Persona = "Persona";
            public const string FechaInicial = "FechaInicial";
            public const string FechaPublicacion = "FechaPublicacion";
            public const string FechaListaSAT = "FechaListaSAT";
            public const string FechaActualizacionLista = "FechaActualizacionLista";
            public const string FechaValidacionRFC = "FechaValidacionRFC";
            public const string EstatusInvestigacion = "EstatusInvestigacion";
            public const string Origen = "Origen";
            public const string Monto = "Monto";
            public const string Motivo = "Motivo";
            public const string EntidadFederativa = "EntidadFederativa";
            public const string Warning = "Warning";
            public const string ValorOriginal = "ValorOriginal";
            public const string FechaInicialCorregida = "FechaInicialCorregida";
            public const string UsuarioCambioEstatus = "UsuarioCambioEstatus";
            public const string EstatusInvestigacionGeneral = "EstatusInvestigacionGeneral";
            public const string UsuarioCambioEstatusGeneral = "UsuarioCambioEstatusGeneral";
        }
    }
}
