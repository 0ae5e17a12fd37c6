/*
 * Routes a verification request to one validation routine chosen by four settings held on the
 * instance: VerifyType picks local or web-service checking, ArtType picks article 69 or 69B,
 * StyleType picks a general run or an individual run, and OriginType picks the origin for general
 * runs. Verify, VerifyTotal and VerifyTotalAV share the same nested switch shape and differ only
 * in the routines they end at and the arguments they forward. These settings, plus RFCs,
 * SaveInvoice, InvoiceMod and, for Verify, AllInOneFile, must be assigned before a call, because
 * none of the three methods takes parameters. Any value not matched at some level leaves the
 * switches silently, so nothing runs and no error is raised.
 */
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
    {
    public partial class CLS_VerificationLNBL
        {
        // --------------- INDIVIDUAL -----------------

        // (Clientes o Proveedores) - Individual - Local - 69
        // (Clientes o Proveedores) - Individual - Local - 69B

        // (Clientes o Proveedores) - Individual - WS - 69
        // (Clientes o Proveedores) - Individual - WS - 69B


        // --------------- GENERAL -----------------

        // (Clientes o Proveedores) - General - Local - 69
        // (Clientes o Proveedores) - General - Local - 69B

        // (Clientes o Proveedores) - General - WS - 69
        // (Clientes o Proveedores) - General - WS - 69B


        public virtual void Verify()
            {
            // Of the three entry points, only Verify forwards a fifth flag. Under Local that flag
            // is always the literal false; under WebService it is the current AllInOneFile value.
            // As a result, AllInOneFile has no effect on a local run. Each of the eight reachable
            // leaves calls exactly one routine, and all of them forward SaveInvoice and InvoiceMod
            // unchanged.
            switch (VerifyType)
                {
                // --------------- SOLO LOCAL -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.Local:
                    // Within the Local case, ArtType picks the article 69 or article 69B family of
                    // routines. An ArtType outside these two leaves the Local case without calling
                    // anything.
                    switch (ArtType)
                        {
                        // On the article 69 path, general runs end in
                        // ValidateGeneralArticulo69ByList and individual runs end in
                        // ValidateIndividualArticulo69.
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            // StyleType decides whether the run is filtered by OriginType
                            // (General) or is driven by the RFCs value (Individual). A StyleType
                            // that matches neither case calls nothing.
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: Local, Articulo69, General and Clientes
                                            // lead to ValidateGeneralArticulo69ByList(Clientes,
                                            // Local, SaveInvoice, InvoiceMod, false). The trailing
                                            // false is passed whatever AllInOneFile holds.
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            // This is the same call as the Clientes branch, with
                                            // Proveedores forwarded as the origin.
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;
                                        }
                                    // A C# switch section cannot fall through, so this break is
                                    // required to end the General section before the Individual
                                    // one.
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                    break;
                                }
                            break;

                        // The article 69B path mirrors the article 69 path with the same argument
                        // order. It ends in ValidateGeneralArticulo69B_ByList for general runs and
                        // ValidateIndividualArticulo69B for individual runs.
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    // As on the article 69 path, only the three known origins
                                    // trigger a call, and any other value does nothing.
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: Local, Articulo69B, General and Clientes
                                            // lead to ValidateGeneralArticulo69B_ByList(Clientes,
                                            // Local, SaveInvoice, InvoiceMod, false).
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            // The Proveedores variant of the call above, again
                                            // with the trailing flag fixed at false because this
                                            // is the Local case.
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69B(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod, false);
                                    break;
                                }
                            break;
                        }
                    // This break ends the Local case. Without it the compiler would reject falling
                    // into the WebService case.
                    break;


                // --------------- WEBSERVICE -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.WebService:
                    // The WebService case repeats the Local tree branch for branch. The only
                    // changes are VerificationType.WebService in the second argument of each call
                    // and AllInOneFile in place of the literal false.
                    switch (ArtType)
                        {
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: with WebService, Articulo69, General,
                                            // Clientes and AllInOneFile set to true, the call is
                                            // ValidateGeneralArticulo69ByList(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod, true).
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            // The Proveedores variant of the call above,
                                            // forwarding the same AllInOneFile value.
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByList(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                    break;
                                }
                            break;

                        // The article 69B web-service path has the same shape as the Local one.
                        // Only the second argument and the trailing flag differ.
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: WebService, Articulo69B, General and
                                            // Clientes lead to
                                            // ValidateGeneralArticulo69B_ByList(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod, AllInOneFile).
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByList(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69B(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod, AllInOneFile);
                                    break;
                                }
                            break;
                        }
                    break;
                }
            }


        /// <summary>
        /// VerifyTotalAV has the same dispatch tree as Verify but forwards only four arguments,
        /// with no AllInOneFile flag. Its Local and WebService cases therefore differ only in the
        /// VerificationType passed. General runs end in the ByListTotalAV routines. Individual runs
        /// end in ValidateIndividualArticulo69Total and ValidateIndividualArticulo69BTotal, the
        /// same routines VerifyTotal calls.
        /// </summary>
        public virtual void VerifyTotalAV()
            {
            // The method reads VerifyType, ArtType, StyleType, OriginType, RFCs, SaveInvoice and
            // InvoiceMod at this point. An unmatched value at any level means no routine is
            // called.
            switch (VerifyType)
                {
                // --------------- SOLO LOCAL -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.Local:
                    // In the Local case, ArtType values other than Articulo69 and Articulo69B do
                    // nothing.
                    switch (ArtType)
                        {
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: Local, Articulo69, General and Clientes
                                            // lead to
                                            // ValidateGeneralArticulo69ByListTotalAV(Clientes,
                                            // Local, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69Total(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;

                        // The article 69B family follows the article 69 structure and ends general
                        // runs in ValidateGeneralArticulo69B_ByListTotalAV.
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            // Example: Local, Articulo69B, General and Proveedores
                                            // lead to
                                            // ValidateGeneralArticulo69B_ByListTotalAV(Proveedores,
                                            // Local, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69BTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;
                        }
                    break;


                // --------------- WEBSERVICE -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.WebService:
                    // The WebService case matches the Local case except for
                    // VerificationType.WebService in the second argument. AllInOneFile is not read
                    // anywhere in this method.
                    switch (ArtType)
                        {
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: WebService, Articulo69, General and
                                            // Clientes lead to
                                            // ValidateGeneralArticulo69ByListTotalAV(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    // The individual article 69 web-service run uses the same
                                    // Total routine as the Local case, with only the
                                    // VerificationType changed.
                                    ValidateIndividualArticulo69Total(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;

                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: WebService, Articulo69B, General and
                                            // Clientes lead to
                                            // ValidateGeneralArticulo69B_ByListTotalAV(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByListTotalAV(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69BTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;
                        }
                    break;
                }
            }

        /// <summary>
        /// VerifyTotal dispatches the same way as VerifyTotalAV but ends general runs in the
        /// ByListTotal routines instead of the ByListTotalAV ones. Its individual branches make
        /// exactly the same calls as VerifyTotalAV. Like VerifyTotalAV, it forwards no AllInOneFile
        /// flag, so its Local and WebService cases differ only in the VerificationType argument.
        /// </summary>
        public virtual void VerifyTotal()
            {
            // The same instance settings must be assigned beforehand. A value matching no case at
            // any level returns without calling anything.
            switch (VerifyType)
                {
                // --------------- SOLO LOCAL -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.Local:
                    // In the Local case, only Articulo69 and Articulo69B lead anywhere.
                    switch (ArtType)
                        {
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: Local, Articulo69, General and Clientes
                                            // lead to
                                            // ValidateGeneralArticulo69ByListTotal(Clientes,
                                            // Local, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69Total(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;

                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: Local, Articulo69B, General and Clientes
                                            // lead to
                                            // ValidateGeneralArticulo69B_ByListTotal(Clientes,
                                            // Local, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    // The individual 69B branch is shared with VerifyTotalAV and
                                    // ignores OriginType.
                                    ValidateIndividualArticulo69BTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.Local, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;
                        }
                    break;


                // --------------- WEBSERVICE -----------------
                case EntityObjects.CLS_Enums_Info.VerificationType.WebService:
                    // The WebService case mirrors the Local one branch for branch, passing
                    // VerificationType.WebService instead of Local.
                    switch (ArtType)
                        {
                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: WebService, Articulo69, General and
                                            // Clientes lead to
                                            // ValidateGeneralArticulo69ByListTotal(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    // The individual web-service run makes the same call as the
                                    // Local one apart from the VerificationType.
                                    ValidateIndividualArticulo69Total(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;

                        case EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B:
                            switch (StyleType)
                                {
                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.General:
                                    switch (OriginType)
                                        {
                                        case EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                                            // Example: WebService, Articulo69B, General and
                                            // Clientes lead to
                                            // ValidateGeneralArticulo69B_ByListTotal(Clientes,
                                            // WebService, SaveInvoice, InvoiceMod).
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Clientes, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Proveedores, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;

                                        case EntityObjects.CLS_Enums_Info.OriginType.Todos:
                                            ValidateGeneralArticulo69B_ByListTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                            break;
                                        }
                                    break;

                                case EntityObjects.CLS_Enums_Info.GeneralOrIndividual.Individual:
                                    ValidateIndividualArticulo69BTotal(EntityObjects.CLS_Enums_Info.OriginType.Todos, RFCs, EntityObjects.CLS_Enums_Info.VerificationType.WebService, SaveInvoice, InvoiceMod);
                                    break;
                                }
                            break;
                        }
                    break;
                }
            }


        }
    }
