/*
 * Holds one delivery entry: a type, a module or satellite name, a user, group or job name, and an
 * email. Each is a plain get/set with no validation. FieldNames gives the matching columns, with
 * Id under NUM_DOC.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_EnviosConcentradoInfo
    {
        #region PROPIEDADES
        private int id;
        private string type;
        private string moduleOrSatelite;
        private string userOrGroupOrJob;
        private string email;
        public int Id { get => id; set => id = value; }
        /// <summary>
        /// Type is free text. The TypeSends enum in CLS_Enums_Info is not referenced here, so
        /// nothing limits Type to those values.
        /// </summary>
        public string Type { get => type; set => type = value; }
        public string ModuleOrSatelite { get => moduleOrSatelite; set => moduleOrSatelite = value; }
        public string UserOrGroupOrJob { get => userOrGroupOrJob; set => userOrGroupOrJob = value; }
        public string Email { get => email; set => email = value; }

        #endregion

        /// <summary>
        /// Campos de la tabla TBBLNSATIntegrationsConcentrado.
        /// </summary>
        public class FieldNames
        {
            public const string Id = "NUM_DOC";
            public const string Type = "Type";
            public const string ModuleOrSatelite = "ModuleOrSatelite";
            public const string UserOrGroupOrJob = "UserOrGroupOrJob";
            public const string Email = "Email";
        }
    }
}
