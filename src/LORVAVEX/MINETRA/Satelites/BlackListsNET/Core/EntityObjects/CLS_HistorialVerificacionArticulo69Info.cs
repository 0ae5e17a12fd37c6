/*
 * Holds one stored result of a verification run. It records when the run happened, how many
 * entries were checked and found, counts and amounts split by proveedores and clientes and by the
 * GDA and AUD suffixes, duplicate counts, and descriptive text. Every property is a plain get/set
 * over a private field, so no total is computed from its parts and each value comes back exactly
 * as set. FieldNames holds one column name per property, 29 in all. Each equals its property name
 * except Id, which maps to NUM_DOC.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_HistorialVerificacionArticulo69Info
    {
        #region PROPIEDADES
        private int id;
        private DateTime fechaVerificacion;
        /// <summary>
        /// Counts such as TotalVericacion and CantidadEncontrados are stored as double, not int, so
        /// they accept fractional values. A caller that writes them to an integer column or display
        /// needs its own conversion.
        /// </summary>
        private double totalVericacion;
        private double cantidadEncontrados;
        private double cantidadRFCProveedores;
        private double totalComprobantesProveedoresGDA;
        private double montoTotalProveedoresGDA;
        private double totalComprobantesProveedoresAUD;
        private double montoTotalProveedoresAUD;
        private double cantidadRFCClientes;
        private double totalComprobantesClientesGDA;
        private double montoTotalClientesGDA;
        private double totalComprobantesClientesAUD;
        private double montoTotalClientesAUD;
        /// <summary>
        /// Nothing links these totals to the per-group fields above. For example, with
        /// TotalComprobantesProveedores_GDA set to 3 and TotalComprobantesClientes_GDA set to 4,
        /// TotalComprobantes_GDA still reads 0 until a caller assigns 7 itself.
        /// </summary>
        private double totalComprobantesGDA;
        private double montoTotalComprobantesGDA;
        private double totalComprobantesAUD;
        private double montoTotalComprobantesAUD;
        private string articulo;
        private string message;
        private string accion;
        /// <summary>
        /// Origen is a double here, while the property of the same name in CLS_Articulo69Info is a
        /// string. Values cannot be copied between the two without a conversion.
        /// </summary>
        private double origen;
        /// <summary>
        /// The five duplicate counters are ints, unlike the double counts above, and they default
        /// to 0.
        /// </summary>
        private int proveedoresDuplicados;
        private int clientesDuplicados;
        private int regProveedoresDuplicados;
        private int regClientesDuplicados;
        private int registrosDuplicados;
        private string claveVerificacion;
        private double cantidadRFCSinRegistrar;
        public int Id { get => id; set => id = value; }
        public DateTime FechaVerificacion { get => fechaVerificacion; set => fechaVerificacion = value; }
        public double TotalVericacion { get => totalVericacion; set => totalVericacion = value; }
        public double CantidadEncontrados { get => cantidadEncontrados; set => cantidadEncontrados = value; }
        public double CantidadRFCProveedores { get => cantidadRFCProveedores; set => cantidadRFCProveedores = value; }
        public double TotalComprobantesProveedores_GDA { get => totalComprobantesProveedoresGDA; set => totalComprobantesProveedoresGDA = value; }
        public double MontoTotalProveedores_GDA { get => montoTotalProveedoresGDA; set => montoTotalProveedoresGDA = value; }
        public double TotalComprobantesProveedores_AUD { get => totalComprobantesProveedoresAUD; set => totalComprobantesProveedoresAUD = value; }
        public double MontoTotalProveedores_AUD { get => montoTotalProveedoresAUD; set => montoTotalProveedoresAUD = value; }
        public double CantidadRFCClientes { get => cantidadRFCClientes; set => cantidadRFCClientes = value; }
        public double TotalComprobantesClientes_GDA { get => totalComprobantesClientesGDA; set => totalComprobantesClientesGDA = value; }
        public double MontoTotalClientes_GDA { get => montoTotalClientesGDA; set => montoTotalClientesGDA = value; }
        public double TotalComprobantesClientes_AUD { get => totalComprobantesClientesAUD; set => totalComprobantesClientesAUD = value; }
        public double MontoTotalClientes_AUD { get => montoTotalClientesAUD; set => montoTotalClientesAUD = value; }
        public double TotalComprobantes_GDA { get => totalComprobantesGDA; set => totalComprobantesGDA = value; }
        public double MontoTotalComprobantes_GDA { get => montoTotalComprobantesGDA; set => montoTotalComprobantesGDA = value; }
        public double TotalComprobantes_AUD { get => totalComprobantesAUD; set => totalComprobantesAUD = value; }
        public double MontoTotalComprobantes_AUD { get => montoTotalComprobantesAUD; set => montoTotalComprobantesAUD = value; }
        public string Articulo { get => articulo; set => articulo = value; }
        public string Message { get => message; set => message = value; }
        public string Accion { get => accion; set => accion = value; }
        public double Origen { get => origen; set => origen = value; }
        public int ProveedoresDuplicados { get => proveedoresDuplicados; set => proveedoresDuplicados = value; }
        public int ClientesDuplicados { get => clientesDuplicados; set => clientesDuplicados = value; }
        public int RegProveedoresDuplicados { get => regProveedoresDuplicados; set => regProveedoresDuplicados = value; }
        public int RegClientesDuplicados { get => regClientesDuplicados; set => regClientesDuplicados = value; }
        public int RegistrosDuplicados { get => registrosDuplicados; set => registrosDuplicados = value; }
        public string ClaveVerificacion { get => claveVerificacion; set => claveVerificacion = value; }
        public double CantidadRFC_SN_Registrar { get => cantidadRFCSinRegistrar; set => cantidadRFCSinRegistrar = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla TBBLNSATHistVerifDB.
        /// </summary>
        public class FieldNames
        {
            /// <summary>
            /// As const strings, these are inlined into compiled callers. Changing a column name
            /// here means rebuilding those callers too.
            /// </summary>
            public const string Id = "NUM_DOC";
            public const string FechaVerificacion = "FechaVerificacion";
            public const string TotalVericacion = "TotalVericacion";
            public const string CantidadEncontrados = "CantidadEncontrados";
            public const string CantidadRFCProveedores = "CantidadRFCProveedores";
            public const string ProveedoresDuplicados = "ProveedoresDuplicados";
            public const string ClientesDuplicados = "ClientesDuplicados";
            public const string RegProveedoresDuplicados = "RegProveedoresDuplicados";
            public const string RegClientesDuplicados = "RegClientesDuplicados";
            public const string RegistrosDuplicados = "RegistrosDuplicados";

            /// <summary>
            /// The four proveedores columns pair a TotalComprobantes count with a Monto amount,
            /// once for the GDA suffix and once for the AUD suffix.
            /// </summary>
            public const string TotalComprobantesProveedores_GDA = "TotalComprobantesProveedores_GDA";
            public const string MontoTotalProveedores_GDA = "MontoTotalProveedores_GDA";
            public const string TotalComprobantesProveedores_AUD = "TotalComprobantesProveedores_AUD";
            public const string MontoTotalProveedores_AUD = "MontoTotalProveedores_AUD";

            /// <summary>
            /// The clientes block mirrors the proveedores block, with CantidadRFCClientes matching
            /// CantidadRFCProveedores.
            /// </summary>
            public const string CantidadRFCClientes = "CantidadRFCClientes";
            public const string TotalComprobantesClientes_GDA = "TotalComprobantesClientes_GDA";
            public const string MontoTotalClientes_GDA = "MontoTotalClientes_GDA";
            public const string TotalComprobantesClientes_AUD = "TotalComprobantesClientes_AUD";
            public const string MontoTotalClientes_AUD = "MontoTotalClientes_AUD";

            /// <summary>
            /// These four totals are stored as their own columns rather than computed from the
            /// blocks above.
            /// </summary>
            public const string TotalComprobantes_GDA = "TotalComprobantes_GDA";
            public const string MontoTotalComprobantes_GDA = "MontoTotalComprobantes_GDA";
            public const string TotalComprobantes_AUD = "TotalComprobantes_AUD";
            public const string MontoTotalComprobantes_AUD = "MontoTotalComprobantes_AUD";

            /// <summary>
            /// Articulo, Message and Accion hold text. Articulo is a string here, while
            /// CLS_BitacoraControl_LN_Info keeps its Articulo as an int.
            /// </summary>
            public const string Articulo = "Articulo";
            public const string Message = "Message";
            public const string Accion = "Accion";
            public const string Origen = "Origen";
            public const string ClaveVerificacion = "ClaveVerificacion";
            public const string CantidadRFC_SN_Registrar = "CantidadRFC_SN_Registrar";
        }
    }
}
