/*
 * Builds one T-SQL batch and runs it from a ribbon button against the system connection. The batch
 * fills several lookup tables from the distinct values in dbo.gMaestraSat, then writes the
 * matching catalog ids back onto each gMaestraSat row. GetQuery only assembles the text.
 * ProcessbarButtonItem_ItemClick executes it, guarded by the inherited bEnableEvents flag, so
 * clicks that arrive while the flag is false do nothing. If isAuto is set before the form loads,
 * the Load handler triggers the same click path without user input.
 */
using System;
using System.Text;

namespace BlackListsNET.Forms.UtileriaTalvatec
{
    public partial class xANF010001 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// The designer code run by InitializeComponent creates the ribbon page, the Procesar
        /// button and its ItemClick wiring, and hooks Load. It has to run before the Load handler
        /// reads isAuto or anything touches the button.
        /// </summary>
        public xANF010001()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Si es Automatico o no
        /// </summary>
        public bool isAuto { get; set; }

        /// <summary>
        /// Returns fixed SQL text and touches no database or form state, so it can be called on its
        /// own to inspect the batch. The text has two phases in order: first each catalog gets any
        /// gMaestraSat value it lacks, then each gMaestraSat row is stamped with the id of its
        /// catalog entry. The order matters, because a master value with no catalog row yet would
        /// find nothing to join to in the second phase and would keep its old id.
        /// </summary>
        public string GetQuery()
        {
            StringBuilder query = new StringBuilder();

            // With XACT_ABORT ON, a runtime error in any statement ends the batch and rolls back
            // the open transaction. A failure in a later UPDATE therefore also undoes the catalog
            // inserts made before it.
            query.AppendLine("SET XACT_ABORT ON ");
            // BEGIN TRAN opens the single transaction that COMMIT TRAN closes at the end of the
            // text. The inner BEGIN/END pairs below only group statements and start no
            // transactions.
            query.AppendLine("BEGIN TRAN ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- LLENAR CATÁLOGOS EN BASE A LA INFO DE gMaestraSAt ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("	BEGIN ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo ComprobanteSat ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.TipoComprobanteSat ");
            query.AppendLine("			( ");
            query.AppendLine("				tipocomprobantesat ");
            query.AppendLine("			) ");
            // GROUP BY yields one row per distinct value in the master table, so each value not
            // already in the catalog is inserted once; rows whose value is NULL form a single
            // group of their own.
            query.AppendLine("		SELECT  ");
            query.AppendLine("			tipocomprobantesat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			tipocomprobantesat ");
            // EXCEPT drops values already present in the catalog and treats NULLs as equal, so
            // running the batch again inserts nothing new. Example: master values 'A', 'A', 'B',
            // with 'A' already cataloged, group to 'A' and 'B', and only 'B' is inserted.
            query.AppendLine("		EXCEPT SELECT tipocomprobantesat FROM dbo.TipoComprobanteSat ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo OrigenSat ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.OrigenSat ");
            query.AppendLine("			( ");
            query.AppendLine("				OrigenSat ");
            query.AppendLine("			) ");
            query.AppendLine("		SELECT  ");
            query.AppendLine("			OrigenSat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			OrigenSat ");
            query.AppendLine("		EXCEPT SELECT OrigenSat FROM dbo.OrigenSat ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo SerieSAT ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            // This block is commented out inside the SQL text, so SerieSAT receives no new rows
            // here, and the second phase writes no SerieSAT ids either.
            query.AppendLine("		--INSERT INTO  ");
            query.AppendLine("		--	dbo.SerieSAT ");
            query.AppendLine("		--	( ");
            query.AppendLine("		--		SerieSAT ");
            query.AppendLine("		--	) ");
            query.AppendLine("		--SELECT  ");
            query.AppendLine("		--	SerieSAT  ");
            query.AppendLine("		--FROM  ");
            query.AppendLine("		--	dbo.gMaestraSat  ");
            query.AppendLine("		--GROUP BY  ");
            query.AppendLine("		--	SerieSAT ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo SerieSAT ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            // This is the same insert pattern as the blocks above, applied to MesSat. The
            // one-row-per-distinct-value and skip-existing rules hold for each of the remaining
            // catalogs.
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.MesSat ");
            query.AppendLine("			( ");
            query.AppendLine("				MesSat ");
            query.AppendLine("			) ");
            query.AppendLine("		SELECT  ");
            query.AppendLine("			MesSat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			MesSat ");
            query.AppendLine("		EXCEPT SELECT MesSat FROM dbo.MesSat ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo MonedaSat ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.MonedaSat ");
            query.AppendLine("			( ");
            query.AppendLine("				MonedaSat ");
            query.AppendLine("			) ");
            query.AppendLine("		SELECT  ");
            query.AppendLine("			MonedaSat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			MonedaSat ");
            query.AppendLine("		EXCEPT SELECT MonedaSat FROM dbo.MonedaSat ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo VersionSat ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.VersionSat ");
            query.AppendLine("			( ");
            query.AppendLine("				VersionSat ");
            query.AppendLine("			) ");
            query.AppendLine("		SELECT  ");
            query.AppendLine("			VersionSat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			VersionSat ");
            query.AppendLine("		EXCEPT SELECT VersionSat FROM dbo.VersionSat ");
            query.AppendLine(" ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR CATÁLOGO DE Tipo MetodoDePagoSat ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("		INSERT INTO  ");
            query.AppendLine("			dbo.MetodoDePagoSat ");
            query.AppendLine("			(");
            query.AppendLine("				MetodoDePagoSat ");
            query.AppendLine("			) ");
            query.AppendLine("		SELECT  ");
            query.AppendLine("			MetodoDePagoSat  ");
            query.AppendLine("		FROM  ");
            query.AppendLine("			dbo.gMaestraSat  ");
            query.AppendLine("		GROUP BY  ");
            query.AppendLine("			MetodoDePagoSat ");
            query.AppendLine("		EXCEPT SELECT MetodoDePagoSat FROM dbo.MetodoDePagoSat ");
            query.AppendLine(" ");
            // These SELECTs return the contents of every catalog, SerieSAT included, as result
            // sets before the id updates run. They change no data.
            query.AppendLine("		SELECT * FROM dbo.TipoComprobanteSAT ");
            query.AppendLine("		SELECT * FROM dbo.OrigenSat ");
            query.AppendLine("		SELECT * FROM dbo.SerieSAT ");
            query.AppendLine("		SELECT * FROM dbo.MesSat  ");
            query.AppendLine("		SELECT * FROM dbo.MonedaSat  ");
            query.AppendLine("		SELECT * FROM dbo.VersionSat ");
            query.AppendLine("		SELECT * FROM dbo.MetodoDePagoSat  ");
            query.AppendLine("	END ");
            query.AppendLine("	 ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine("		--------------- INSERTAR TABLAS INTERMEDIAS ");
            query.AppendLine("		-------------------------------------------------------------------------------- ");
            query.AppendLine(" ");
            query.AppendLine("	BEGIN ");
            query.AppendLine(" ");
            // Each UPDATE joins master rows to their catalog with LIKE rather than =, so a catalog
            // value holding % or _ acts as a pattern and can match several master values. Rows
            // whose value is NULL match nothing and keep their current id. Under SQL Server's
            // UPDATE ... FROM, a master row matched by more than one catalog row receives one of
            // those ids, with no defined choice among them.
            query.AppendLine("		UPDATE g SET g.id_tipocomprobantesat = T.id_tipocomprobantesat FROM	dbo.gMaestraSat g INNER JOIN dbo.TipoComprobanteSat T ON g.TipoComprobanteSat LIKE T.TipoComprobanteSat  ");
            query.AppendLine("		UPDATE g SET g.id_OrigenSat			= T.id_OrigenSat			FROM	dbo.gMaestraSat g INNER JOIN dbo.OrigenSat			T ON g.OrigenSat			LIKE T.OrigenSat		  ");
            query.AppendLine("		--UPDATE g SET g.id_SerieSAT			= T.id_SerieSAT				FROM	dbo.gMaestraSat g INNER JOIN dbo.SerieSAT			T ON g.SerieSAT				LIKE T.SerieSAT		  ");
            query.AppendLine("		UPDATE g SET g.id_MesSat			= T.id_MesSat				FROM	dbo.gMaestraSat g INNER JOIN dbo.MesSat				T ON g.MesSat				LIKE T.MesSat		 ");
            query.AppendLine("		UPDATE g SET g.id_MonedaSat			= T.id_MonedaSat			FROM	dbo.gMaestraSat g INNER JOIN dbo.MonedaSat			T ON g.MonedaSat			LIKE T.MonedaSat		  ");
            query.AppendLine("		UPDATE g SET g.id_VersionSat		= T.id_VersionSat			FROM	dbo.gMaestraSat g INNER JOIN dbo.VersionSat			T ON g.VersionSat			LIKE T.VersionSat	 ");
            query.AppendLine("		UPDATE g SET g.id_MetodoDePagoSat	= T.id_MetodoDePagoSat		FROM	dbo.gMaestraSat g INNER JOIN dbo.MetodoDePagoSat	T ON g.MetodoDePagoSat		LIKE T.MetodoDePagoSat ");
            query.AppendLine("	");
            // These inserts into per-catalog link tables are commented out in the SQL, so the
            // second phase only updates columns on gMaestraSat itself.
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_TipoComprobanteSat (CVE_ENC, id_TipoComprobanteSat) SELECT CVE_ENC, t.id_TipoComprobanteSat	FROM dbo.TipoComprobanteSat	t INNER JOIN dbo.gMaestraSat g ON t.TipoComprobanteSat	LIKE g.TipoComprobanteSat ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_OrigenSat		   (CVE_ENC, id_OrigenSat)		  	SELECT CVE_ENC, t.id_OrigenSat			FROM dbo.OrigenSat			t INNER JOIN dbo.gMaestraSat g ON t.OrigenSat			LIKE g.OrigenSat ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_SerieSAT		   (CVE_ENC, id_SerieSAT)		  	SELECT CVE_ENC, t.id_SerieSAT			FROM dbo.SerieSAT			t INNER JOIN dbo.gMaestraSat g ON t.SerieSAT			LIKE g.SerieSAT ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_MesSat			   (CVE_ENC, id_MesSat)			  	SELECT CVE_ENC, t.id_MesSat				FROM dbo.MesSat				t INNER JOIN dbo.gMaestraSat g ON t.MesSat				LIKE g.MesSat ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_MonedaSat		   (CVE_ENC, id_MonedaSat)		  	SELECT CVE_ENC, t.id_MonedaSat			FROM dbo.MonedaSat			t INNER JOIN dbo.gMaestraSat g ON t.MonedaSat			LIKE g.MonedaSat ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_VersionSat		   (CVE_ENC, id_VersionSat)		  	SELECT CVE_ENC, t.id_VersionSat			FROM dbo.VersionSat			t INNER JOIN dbo.gMaestraSat g ON t.VersionSat			LIKE g.VersionSat ");
            query.AppendLine("		--INSERT INTO dbo.gMaestraSat_MetodoDePagoSat	   (CVE_ENC, id_MetodoDePagoSat)  	SELECT CVE_ENC, t.id_MetodoDePagoSat	FROM dbo.MetodoDePagoSat	t INNER JOIN dbo.gMaestraSat g ON t.MetodoDePagoSat		LIKE g.MetodoDePagoSat ");
            query.AppendLine(" ");
            query.AppendLine("	END ");
            query.AppendLine(" ");
            // Reaching COMMIT means no statement aborted the batch, and all catalog rows and id
            // updates become visible together.
            query.AppendLine("COMMIT TRAN ");

            return query.ToString();
        }

        /// <summary>
        /// Runs the batch from GetQuery once per accepted click. bEnableEvents, inherited from the
        /// base form, is cleared while the batch runs, so a click raised while it is false skips
        /// the if and does nothing. The flag is set back after success here and after failure in
        /// the catch.
        /// </summary>
        private void ProcessbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (bEnableEvents)
                {
                    bEnableEvents = false;

                    string qryWhoWhat = GetQuery();

                    // The whole text goes out as one batch with the system connection string, so
                    // BEGIN TRAN and COMMIT TRAN run within the same call.
                    LORVAVEX.PROCNASA.DataAccess.SqlHelper.ExecuteNonQuery(qryWhoWhat, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, 9999);

                    bEnableEvents = true;
                }
            }
            catch (Exception ex)
            {
                // Restores the flag before rethrowing; without this, one failed run would leave
                // every later click ignored.
                bEnableEvents = true;

                // Only the message is carried over, prefixed with the handler name; the original
                // exception is not attached as an inner exception.
                throw new Exception("ProcessbarButtonItem():" + ex.Message);
            }
        }

        /// <summary>
        /// The designer wires this to RibbonControl.Click; its body is empty, so clicks on the
        /// ribbon itself have no effect.
        /// </summary>
        private void RibbonControl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When isAuto is true, processing starts as soon as the form loads, so isAuto must be set
        /// before the form is shown; setting it later does not trigger a run.
        /// </summary>
        private void xANF010001_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.isAuto)
                {
                    // PerformClick raises ItemClick, so the automatic run goes through
                    // ProcessbarButtonItem_ItemClick and its bEnableEvents check rather than
                    // calling GetQuery directly.
                    this.ProcessbarButtonItem.PerformClick();
                }
            }
            catch (Exception)
            {
                
                // Any exception from the automatic run surfaces here as a new Exception with an
                // empty message, replacing the one thrown by the click handler.
                throw new Exception("");
            }
        }

         
    }
}
