using System;
using System.IO;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using Xunit;

// Every test class sets the static GLOBAL.CONFIG: the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackListsNET.Tests
{
    /// <summary>
    /// The job server's call CLS_Execute.ExecuteOption against the SQL stand-in, with the example's
    /// settings (example/MINETRA.xml) on a database of its own and the host schema
    /// (sql/01_System.sql).
    /// </summary>
    public class JobStartTests
    {
        static readonly string SettingsPath = TestHost.SettingsFor("BLN_JOBSTART_TESTS");

        /// <summary>
        /// What the host has done before it calls: its configuration read, its schema in place.
        /// </summary>
        public JobStartTests()
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA", SettingsPath);
            GLOBAL.CONFIG.Read();
            TestHost.RunSchema(GLOBAL.CONFIG.SystemConnectionString, "01_System.sql");
        }

        static CLS_ServerZeroClient.Response Execute(string args)
        {
            return (CLS_ServerZeroClient.Response)new BlackListsNETCore.CLS_Execute().ExecuteOption(string.Empty, args, SettingsPath);
        }

        [Fact]
        public void WrongPasswordIsRefusedBeforeAnyOption()
        {
            CLS_ServerZeroClient.Response response = Execute("ADMIN wrong OptionExecVerificarLN si si si si 1");

            Assert.False(response.OK);
            Assert.Equal("Usuario y/o contraseña incorrectos", response.Description);
        }

        [Fact]
        public void SignedInWithoutOptionIsAskedForOne()
        {
            CLS_ServerZeroClient.Response response = Execute("ADMIN Admin.2026");

            Assert.False(response.OK);
            Assert.Equal("Ingrese opción", response.Description);
        }

        [Fact]
        public void SignedInJobReachesTheOptionAndWritesTheStartFile()
        {
            string startFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "ParamStartFile.txt");
            File.Delete(startFile);

            // OptionExecVerificarLN without parameters is refused by the option's own code.
            CLS_ServerZeroClient.Response response = Execute("ADMIN Admin.2026 OptionExecVerificarLN");

            Assert.Equal("No se recibieron los parametros necesarios", response.Description);
            Assert.True(File.Exists(startFile));
            Assert.Equal("ADMIN", GLOBAL.gUsuario.Login);
        }

        /// <summary>
        /// ExtraerArchivoNET without parameters runs with its defaults up to the new-RFC check,
        /// which stops at its held-back culture.
        /// </summary>
        [Fact]
        public void NewRfcJobWithoutParametersRunsWithItsDefaults()
        {
            CLS_ServerZeroClient.Response response = Execute("ADMIN Admin.2026 ExtraerArchivoNET");

            Assert.StartsWith("Error: insertBitacoraProcesosBlackLists: ", response.Description);
        }

        [Fact]
        public void UnknownOptionKeyIsNamedInTheAnswer()
        {
            CLS_ServerZeroClient.Response response = Execute("ADMIN Admin.2026 BorrarTodo");

            Assert.Equal("Error. Opción BorrarTodo Incorrecta.", response.Description);
        }
    }
}
