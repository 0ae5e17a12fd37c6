/*
 * Holds one header record of the control log and the list of its detail lines. Each scalar
 * property is a plain get/set over a private field. FieldNames gives one column name per scalar
 * property, with Id stored under NUM_DOC. Detalles has no column constant, so it is not one of the
 * listed columns. It holds CLS_BitacoraControl_LNDET_Info items.
 */
using System;
using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_BitacoraControl_LN_Info
    {
        #region PROPIEDADES
        private int id;
        /// <summary>
        /// FHA_INICIO and FHA_FIN are DateTime values and read as DateTime.MinValue until assigned.
        /// The four FHA_CAMBIO fields below are plain strings with no format enforced.
        /// </summary>
        private DateTime fhaInicio;
        private DateTime fhaFin;
        private string evento;
        /// <summary>
        /// Articulo and TipoAccion are bare ints. Nothing here ties them to the enums in
        /// CLS_Enums_Info, so any integer is accepted.
        /// </summary>
        private int articulo;
        private int tipoAccion;
        private string estatus;
        private string mensaje;
        private string noControl;
        private bool correoEnviado;
        private string fhaCambioSat69;
        private string fhaCambioDoc69;
        private string fhaCambioSat69B;
        private string fhaCambioDoc69B;
        /// <summary>
        /// This starts as null, not as an empty list. Callers must assign a list before adding
        /// detail lines or iterating, or a foreach over Detalles throws NullReferenceException.
        /// </summary>
        private List<CLS_BitacoraControl_LNDET_Info> detalles;
        public int Id { get => id; set => id = value; }
        public DateTime FHA_INICIO { get => fhaInicio; set => fhaInicio = value; }
        public DateTime FHA_FIN { get => fhaFin; set => fhaFin = value; }
        public string Evento { get => evento; set => evento = value; }
        public int Articulo { get => articulo; set => articulo = value; }
        public int TipoAccion { get => tipoAccion; set => tipoAccion = value; }
        public string Estatus { get => estatus; set => estatus = value; }
        public string Mensaje { get => mensaje; set => mensaje = value; }
        public string NoControl { get => noControl; set => noControl = value; }
        public bool CorreoEnviado { get => correoEnviado; set => correoEnviado = value; }
        public string FHA_CAMBIO_SAT_69 { get => fhaCambioSat69; set => fhaCambioSat69 = value; }
        public string FHA_CAMBIO_DOC_69 { get => fhaCambioDoc69; set => fhaCambioDoc69 = value; }
        public string FHA_CAMBIO_SAT_69B { get => fhaCambioSat69B; set => fhaCambioSat69B = value; }
        public string FHA_CAMBIO_DOC_69B { get => fhaCambioDoc69B; set => fhaCambioDoc69B = value; }
        public List<CLS_BitacoraControl_LNDET_Info> Detalles { get => detalles; set => detalles = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla TBBLNSATIntegrationsControl_LN.
        /// </summary>
        public class FieldNames
        {
            public const string Id = "NUM_DOC";
            public const string FHA_INICIO = "FHA_INICIO";
            public const string FHA_FIN = "FHA_FIN";
            public const string Evento = "Evento";
            public const string Articulo = "Articulo";
            public const string TipoAccion = "TipoAccion";
            public const string Estatus = "Estatus";
            public const string Mensaje = "Mensaje";
            public const string NoControl = "NoControl";
            public const string CorreoEnviado = "CorreoEnviado";
            public const string FHA_CAMBIO_SAT_69 = "FHA_CAMBIO_SAT_69";
            public const string FHA_CAMBIO_DOC_69 = "FHA_CAMBIO_DOC_69";
            public const string FHA_CAMBIO_SAT_69B = "FHA_CAMBIO_SAT_69B";
            public const string FHA_CAMBIO_DOC_69B = "FHA_CAMBIO_DOC_69B";
        }

    }
}
