/*
 * Holds one 69-B DOF publication row as a plain property bag. Each public property reads and
 * writes its own private field with no checks, so null strings and unset values pass through
 * unchanged. CLS_RFCNotificaciones69BInfo inherits every member without change, so a field added
 * or renamed here also changes the notifications entity.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.DOF
{
    /// <summary>
    /// A taxpayer published in the DOF (Diario Oficial) under article 69-B, with the office number, the dates of publication and notice, the document link and the investigation status set by the users (book RFCDOF69B).
    /// </summary>
    public class CLS_RFCDOF69BInfo
    {
        #region Constants
        /// <summary>
        /// Column of the book that holds the RFC.
        /// </summary>
        public const string ColNameRFC = "RFC";
        #endregion

        #region PROPIEDADES
        /// <summary>
        /// An int defaults to 0, so an instance that was never loaded has Id 0.
        /// </summary>
        private int id;
        private string rFC;
        private string razonSocial;
        private string tipo;
        private string nUM_OFICIO;
        /// <summary>
        /// Both publication and notice dates are kept as text, so nothing here parses or checks
        /// their format.
        /// </summary>
        private string fechaDePublicacion;
        private string fhaNotificacionOficioPresuncion;
        /// <summary>
        /// An unset DateTime stays at DateTime.MinValue, which cannot be told apart from a real
        /// value of that instant.
        /// </summary>
        private DateTime fhaAltaDoc;
        private string uRL_doc;
        private string origen;
        /// <summary>
        /// There are two status-and-user pairs: this one for the record, and the "General" pair
        /// below kept apart from it.
        /// </summary>
        private string estatusInvestigacion;
        private string usuarioCambioEstatus;
        private DateTime fechaValidacionRFC;
        private string estatusInvestigacionGeneral;
        private string usuarioCambioEstatusGeneral;

        public int Id { get => id; set => id = value; }
        public string RFC { get => rFC; set => rFC = value; }
        public string RazonSocial { get => razonSocial; set => razonSocial = value; }
        public string Tipo { get => tipo; set => tipo = value; }
        public string NUM_OFICIO { get => nUM_OFICIO; set => nUM_OFICIO = value; }
        public string FechaDePublicacion { get => fechaDePublicacion; set => fechaDePublicacion = value; }
        public string FhaNotificacionOficioPresuncion { get => fhaNotificacionOficioPresuncion; set => fhaNotificacionOficioPresuncion = value; }
        public DateTime FhaAltaDoc { get => fhaAltaDoc; set => fhaAltaDoc = value; }
        public string URL_doc { get => uRL_doc; set => uRL_doc = value; }
        public string Origen { get => origen; set => origen = value; }
        public string EstatusInvestigacion { get => estatusInvestigacion; set => estatusInvestigacion = value; }
        public string UsuarioCambioEstatus { get => usuarioCambioEstatus; set => usuarioCambioEstatus = value; }
        public DateTime FechaValidacionRFC { get => fechaValidacionRFC; set => fechaValidacionRFC = value; }
        public string EstatusInvestigacionGeneral { get => estatusInvestigacionGeneral; set => estatusInvestigacionGeneral = value; }
        public string UsuarioCambioEstatusGeneral { get => usuarioCambioEstatusGeneral; set => usuarioCambioEstatusGeneral = value; }
        #endregion
    }
}
