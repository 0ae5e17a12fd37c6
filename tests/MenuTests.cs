using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// The host main window's call: BlackListsMenuOption(key) + PerformOption, after the host has read its
    /// settings (example/MINETRA.xml, on a database of its own) and signed the user in. Needs the SQL stand-in and an X display.
    /// </summary>
    [Collection("GLOBAL.CONFIG")]
    public class MenuTests
    {
        public MenuTests()
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA", TestHost.SettingsFor("BLN_MENU_TESTS"));
            GLOBAL.CONFIG.Read();
            GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
            GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
            GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
            TestHost.RunSchema(GLOBAL.CONFIG.SystemConnectionString, "01_System.sql");
            GLOBAL.gUsuario = CLS_USUARIO.GetUsuaurioByLogin_("ADMIN");
        }

        /// <summary>
        /// Runs the option; the first visible form of type T that opens is noted and closed (after 30 s
        /// every open form is closed, so that a wrong dialog cannot hang the run).
        /// </summary>
        static Type PerformAndCloseFirst<T>(BlackListsMenuOption option) where T : Form
        {
            Type opened = null;
            Stopwatch clock = Stopwatch.StartNew();
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is T && form.Visible)
                    {
                        opened = opened ?? form.GetType();
                        form.Close();
                    }
                    else if (clock.Elapsed > TimeSpan.FromSeconds(30))
                    {
                        form.Close();
                    }
                }
            };
            Application.Idle += idle;
            try
            {
                option.PerformOption();
            }
            finally
            {
                Application.Idle -= idle;
            }
            return opened;
        }

        [Fact]
        public void ArticleVerificationKeyOpensItsScreen()
        {
            BlackListsMenuOption option = new BlackListsMenuOption("-136592298");
            option.ParameterList.Add("-136591443");
            option.ParameterList.Add("-136591443");

            Assert.Equal(typeof(ArticleVerificationForm2), PerformAndCloseFirst<ArticleVerificationForm2>(option));
        }

        [Fact]
        public void VerificationKeyWithoutParametersIsTurnedAwayBeforeAnyScreen()
        {
            BlackListsMenuOption option = new BlackListsMenuOption("-136592375");

            Exception refused = Assert.Throws<Exception>(() => PerformAndCloseFirst<Form>(option));

            Assert.Equal(ResourceStrings.acb(-136591427), refused.Message);
        }

        /// <summary>
        /// The result-by-id tools (-136592031 GuardaTa, -136592113 AuditaNET) read an invoice of the
        /// module's book (GuardaTa's FR) through ComprobantesBAL; one without its XML is refused.
        /// The UUID tools find an AuditaNET invoice by its UUID in that module's database.
        /// </summary>
        [Fact]
        public void InvoiceResultByIdReadsTheModulesBook()
        {
            string connection = GLOBAL.CONFIG.SystemConnectionString;
            TestHost.RunSchema(connection, "02_eBook.sql", "04_Invoices.sql");
            string insert = "INSERT INTO FR (UUID, Serie, Folio, emisor, EmisorRFC, ReceptorRFC, VersionCFDI, Total, TipoCambio, XMLGENERATED) VALUES ('{0}', 'A', '1001', 'PROVEEDOR', 'PRV010101AB1', 'AAA010101AAA', '4.0', 1160.5, 1, {1}); SELECT SCOPE_IDENTITY()";
            int withXml = Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format(insert, "U-1", "'<cfdi:Comprobante/>'"), connection));
            int withoutXml = Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format(insert, "U-2", "NULL"), connection));

            CLS_ResultInfo result = new ComprobantesBAL().GetResult(withXml, CLS_Enums_Info.InvoicesModule.Guardata);
            Exception refused = Assert.Throws<Exception>(() => new ComprobantesBAL().GetResult(withoutXml, CLS_Enums_Info.InvoicesModule.Guardata));

            Assert.Equal(new object[] { "1001", "U-1", "PRV010101AB1", "AAA010101AAA", 1160.5, "<cfdi:Comprobante/>" }, new object[] { result.Folio, result.UUID, result.RFCEmisor, result.RFCReceptor, result.Total, result.XML });
            Assert.Equal("No se puede relacionar el comprobante si no existe el XML", refused.Message);

            string uuid = Guid.NewGuid().ToString();
            int audited = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO [minetra-audit-viewer].dbo.CL (UUID) VALUES (@UUID); SELECT SCOPE_IDENTITY()", connection, "@UUID", uuid));
            Assert.Equal(audited.ToString(), new ComprobantesBAL().GetIDByUUID(uuid, CLS_Enums_Info.InvoicesModule.AuditaNET));
        }

        /// <summary>
        /// The configuration screen (-136592080) saves through CLS_ConfiguracionLNBAL: on a host
        /// without the module's settings book nothing is written, and the save fails with the
        /// reason, which the screen shows while it stays open.
        /// </summary>
        [Fact]
        public void SettingsSaveFailsWithoutTheirBook()
        {
            TestHost.RunSchema(GLOBAL.CONFIG.SystemConnectionString, "02_eBook.sql");
            CLS_ConfiguracionLNInfo info = new CLS_ConfiguracionLNInfo { DirDescargaCSV = "csv", DirDescargaXML = "xml" };

            Exception failure = Assert.Throws<Exception>(() => new CLS_ConfiguracionLNBAL().SaveGeneralConfigInfo(info));

            Assert.Contains(CLS_ConfiguracionLNDAL.BookName, failure.Message);
        }
    }
}
