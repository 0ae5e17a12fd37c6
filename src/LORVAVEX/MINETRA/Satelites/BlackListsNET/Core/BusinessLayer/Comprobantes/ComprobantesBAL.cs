using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes
{
    /// <summary>
    /// Invoices (CFDI) of the host's invoicing modules that the verification relates to a listed
    /// taxpayer: their ids by UUID, their data and XML, and the files a user downloads or views
    /// for a set of them (ids separated by commas).
    /// </summary>
    public class ComprobantesBAL
    {
        #region Constants
        /// <summary>
        /// Books of the invoicing modules (ComprobantesDAL's aliases): details and payments of
        /// Guardata, details and related documents (payments) of AuditaNET.
        /// </summary>
        private const string cDetailsAlias = "DC";
        private const string cPaymentsAlias = "DP";
        private const string cAuditDetailsAlias = "DA";
        private const string cRelatedDocsAlias = "DR";
        #endregion

        #region Variables
        private ComprobantesDAL comprobantesDAL = new ComprobantesDAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return comprobantesDAL.ConnectionString; }
            set { comprobantesDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Ids of the invoices with that UUID, separated by commas.
        /// </summary>
        public string GetIDByUUID(string UUID, InvoicesModule Module)
        {
            return comprobantesDAL.GetIDByUUID(UUID, Module);
        }

        /// <summary>
        /// Data and XML of the invoice.
        /// </summary>
        public CLS_ResultInfo GetResult(int ID, InvoicesModule Module)
        {
            return comprobantesDAL.GetResult(ID, Module);
        }

        /// <summary>
        /// Subset of the payments of the module's invoices, created when it does not exist.
        /// </summary>
        public CLS_SubsetInfo GetCreateSubsetFacturasByPagos(InvoicesModule Module)
        {
            return new CLS_SubSet().GetOrCreate("BlackListsNET_Pagos_" + Module, Module == InvoicesModule.AuditaNET ? cRelatedDocsAlias : cPaymentsAlias, "Pagos de facturas " + Module);
        }

        /// <summary>
        /// Subset of the detail of the module's invoices, created when it does not exist.
        /// </summary>
        public CLS_SubsetInfo GetCreateSubsetFacturasByDetalle(InvoicesModule Module)
        {
            return new CLS_SubSet().GetOrCreate("BlackListsNET_Detalle_" + Module, Module == InvoicesModule.AuditaNET ? cAuditDetailsAlias : cDetailsAlias, "Detalle de facturas " + Module);
        }

        /// <summary>
        /// Adds to the subset the buttons that run the satellite's options on the selected
        /// invoices: view PDF, download PDF and download XML of the module. The options are the
        /// keys BlackListsMenuOption runs; a button already there is not added again.
        /// </summary>
        public void AddBotonesVisualesToSubsetFacturas(int SubsetId, InvoicesModule Module)
        {
            bool audita = Module == InvoicesModule.AuditaNET;
            string[] buttons = new string[]
            {
                ResourceStrings.acb(audita ? -136592194 : -136592240),
                ResourceStrings.acb(audita ? -136592160 : -136592143),
                ResourceStrings.acb(audita ? -136592015 : -136592215)
            };
            CLS_Button bal = new CLS_Button();
            for (int i = 0; i < buttons.Length; i++)
            {
                CLS_ButtonInfo button = new CLS_ButtonInfo
                {
                    IdConfiguracion = SubsetId,
                    OptionTypeId = SubsetId.ToString(),
                    ProgramName = buttons[i],
                    ProgramSectionName = string.Empty,
                    Prompt = "BlackListsNET"
                };
                List<CLS_ButtonInfo> found = bal.FindBy(button);
                if (found == null || found.Count == 0)
                {
                    button.Description = buttons[i];
                    button.MinetraOptionType = CLS_OptionTypeInfo.eMinetraElement.Satellite;
                    button.ProcessType = CLS_ButtonInfo.eType.MinetraBusinesProcess;
                    button.Order = i + 1;
                    button.Enabled = true;
                    bal.Save(button);
                }
            }
        }

        /// <summary>
        /// The invoices of a comma-separated id list; empty entries are skipped.
        /// </summary>
        private List<CLS_ResultInfo> GetResults(string Ids, InvoicesModule Module)
        {
            List<CLS_ResultInfo> results = new List<CLS_ResultInfo>();
            foreach (string id in Ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                CLS_ResultInfo result = comprobantesDAL.GetResult(Convert.ToInt32(id.Trim()), Module);
                if (result != null)
                {
                    results.Add(result);
                }
            }
            return results;
        }

        /// <summary>
        /// File name of an invoice: its UUID, or serie and folio when it has none.
        /// </summary>
        private static string FileNameOf(CLS_ResultInfo Result, string Extension)
        {
            string name = !string.IsNullOrEmpty(Result.UUID) ? Result.UUID : string.Format("{0}{1}_{2}", Result.Serie, Result.Folio, Result.Id);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name + Extension;
        }

        /// <summary>
        /// Writes the XML of each invoice to Folder, named after its UUID.
        /// </summary>
        public void DownloadXMLSubSet(string Ids, InvoicesModule Module, string Folder)
        {
            foreach (CLS_ResultInfo result in GetResults(Ids, Module))
            {
                File.WriteAllText(Path.Combine(Folder, FileNameOf(result, ".xml")), result.XML, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Writes a printable representation (PDF) of each invoice to Folder, named after its UUID.
        /// </summary>
        public void DownloadPDFSubSet(string Ids, InvoicesModule Module, string Folder, eCFDDirection Direction)
        {
            foreach (CLS_ResultInfo result in GetResults(Ids, Module))
            {
                File.WriteAllBytes(Path.Combine(Folder, FileNameOf(result, ".pdf")), GetPDF(result, Direction));
            }
        }

        /// <summary>
        /// Writes the printable representation of the invoices to the temporary folder and opens
        /// each one with the program associated with PDF.
        /// </summary>
        public void VisualizarPDFSubSet(string Ids, InvoicesModule Module, eCFDDirection Direction)
        {
            string folder = Path.Combine(Path.GetTempPath(), "BlackListsNET", "PDF");
            Directory.CreateDirectory(folder);
            foreach (CLS_ResultInfo result in GetResults(Ids, Module))
            {
                string file = Path.Combine(folder, FileNameOf(result, ".pdf"));
                File.WriteAllBytes(file, GetPDF(result, Direction));
                // Mono does not hand a document to the desktop's handler through
                // Process.Start(file) on Linux; xdg-open does that there.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    System.Diagnostics.Process.Start("xdg-open", "\"" + file + "\"");
                else
                    System.Diagnostics.Process.Start(file);
            }
        }

        /// <summary>
        /// One-page PDF with the invoice's identification and amounts.
        /// </summary>
        private static byte[] GetPDF(CLS_ResultInfo Result, eCFDDirection Direction)
        {
            List<string> lines = new List<string>
            {
                Direction == eCFDDirection.Emitidas ? "Comprobante emitido" : "Comprobante recibido",
                "UUID: " + Result.UUID,
                "Serie: " + Result.Serie + "   Folio: " + Result.Folio,
                "RFC emisor: " + Result.RFCEmisor,
                "RFC receptor: " + Result.RFCReceptor,
                "Versión CFDI: " + Result.VersionCFDI,
                "Total: " + Result.Total.ToString("N2", CultureInfo.InvariantCulture) + "   Tipo de cambio: " + Result.TipoDeCambio.ToString(CultureInfo.InvariantCulture)
            };
            StringBuilder content = new StringBuilder("BT /F1 11 Tf 50 780 Td 16 TL\n");
            foreach (string line in lines)
            {
                content.Append("(" + (line ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            }
            content.Append("ET");

            Encoding latin1 = Encoding.GetEncoding(28591);
            byte[] stream = latin1.GetBytes(content.ToString());
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + stream.Length + " >>\nstream\n" + content + "\nendstream"
            };
            using (MemoryStream pdf = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                byte[] header = latin1.GetBytes("%PDF-1.4\n");
                pdf.Write(header, 0, header.Length);
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(pdf.Position);
                    byte[] obj = latin1.GetBytes((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                    pdf.Write(obj, 0, obj.Length);
                }
                long xref = pdf.Position;
                StringBuilder trailer = new StringBuilder("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    trailer.Append(offset.ToString("0000000000") + " 00000 n \n");
                }
                trailer.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF");
                byte[] end = latin1.GetBytes(trailer.ToString());
                pdf.Write(end, 0, end.Length);
                return pdf.ToArray();
            }
        }
        #endregion
    }
}
