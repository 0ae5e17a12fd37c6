/*
 * Holds one summary row per RFC: identity fields, one type text for each of SAT, DOF and
 * Notificaciones, and a bool flag for each of the same three. Properties are plain get/set over
 * private fields. FieldNames lists one column per property, with Id under NUM_DOC.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_BitacoraResumenLNInfo
    {
        #region PROPIEDADES
        private int id;
        private string rfc;
        private string razonSocial;
        private string origen;
        private string tipoSAT;
        private string tipoDOF;
        private string tipoNotificacion;
        /// <summary>
        /// The three flags are independent bools that default to false. Nothing here keeps a flag
        /// in step with its matching Tipo text, so a row can have SAT set to true while TipoSAT is
        /// still null.
        /// </summary>
        private bool sat;
        private bool dof;
        private bool notificaciones;
        public int Id { get => id; set => id = value; }
        public string RFC { get => rfc; set => rfc = value; }
        public string RazonSocial { get => razonSocial; set => razonSocial = value; }
        public string Origen { get => origen; set => origen = value; }
        public string TipoSAT { get => tipoSAT; set => tipoSAT = value; }
        public string TipoDOF { get => tipoDOF; set => tipoDOF = value; }
        public string TipoNotificacion { get => tipoNotificacion; set => tipoNotificacion = value; }
        public bool SAT { get => sat; set => sat = value; }
        public bool DOF { get => dof; set => dof = value; }
        public bool Notificaciones { get => notificaciones; set => notificaciones = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla TBBLNSATIntegrationsResumen.
        /// </summary>
        public class FieldNames
        {
            public const string Id = "NUM_DOC";
            public const string RFC = "RFC";
            public const string RazonSocial = "RazonSocial";
            public const string Origen = "Origen";
            public const string TipoSAT = "TipoSAT";
            public const string TipoDOF = "TipoDOF";
            public const string TipoNotificacion = "TipoNotificacion";
            public const string SAT = "SAT";
            public const string DOF = "DOF";
            public const string Notificaciones = "Notificaciones";
        }
    }
}
