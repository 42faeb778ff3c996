/*
 * Shows one sales invoice from the loaded SAF-T file as a document pane. Assigning the invoice
 * fills an observable copy of its lines, looks up its customer in the master files by ID, and
 * builds a short certification text from the invoice hash. The constructor then groups those lines
 * into a per-tax summary, so the invoice must be assigned before the summary is built. An export
 * command writes the invoice header, and any lines, to a temporary .xlsx workbook and opens it.
 * ResetSaftFile clears the invoice, lines, summary and certification text.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using OfficeOpenXml;
using MEFedMVVM.Common;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// Exported through MEF under the DocumentViewModel contract rather than its own type.
    /// </summary>
    [Export(typeof(DocumentViewModel))]
    public class InvoiceViewModel : DocumentPartViewModel
    {
        #region Construtor

        /// <summary>
        /// Order matters here: GetTaxResume reads CurrentInvoiceLines, which only the
        /// CurrentInvoice setter fills.
        /// </summary>
        public InvoiceViewModel(SourceDocumentsSalesInvoicesInvoice invoice)
            : base("Documento")
        {
            // In the designer nothing is registered or assigned, so the invoice, summary and
            // export command all stay null.
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
                CurrentInvoice = invoice;
                GetTaxResume();
                DoOpenExcelCommand = new SimpleCommand<object, object>(CanOpenExcel, OpenExcel);
            }
        }

        #endregion

        #region FileDetails

        SourceDocumentsSalesInvoicesInvoice currentInvoice;
        public SourceDocumentsSalesInvoicesInvoice CurrentInvoice
        {
            get { return currentInvoice; }
            // The change notice is raised even for null, but a null value returns before the
            // lines, customer and certification text are touched, so those keep their earlier
            // values unless cleared separately.
            set
            {
                currentInvoice = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoiceViewModel>(x => x.CurrentInvoice));
                if (currentInvoice == null)
                    return;
                // The collection is built from the invoice's Line array, so later changes to the
                // collection do not change the array that the export uses.
                CurrentInvoiceLines = new ObservableCollection<SourceDocumentsSalesInvoicesInvoiceLine>(currentInvoice.Line);
                if (SaftAnalyser.Instance.SaftFile != null &&
                    SaftAnalyser.Instance.SaftFile.MasterFiles != null &&
                    SaftAnalyser.Instance.SaftFile.MasterFiles.Customer != null)
                {
                    // IDs match without regard to case, and the first match wins, or null if none
                    // matches; if the master files or their customer list are absent, the lookup
                    // is skipped and the previous customer stays.
                    InvoiceCustomer = SaftAnalyser.Instance.SaftFile.MasterFiles.Customer.
                        Where(c => c.CustomerID.Equals(currentInvoice.CustomerID, StringComparison.OrdinalIgnoreCase))
                         .FirstOrDefault();
                }
                // Runs last because it reads the new invoice's hash and the loaded file's header.
                GetCertificationString();
            }
        }

        ObservableCollection<SourceDocumentsSalesInvoicesInvoiceLine> currentInvoiceLines;
        public ObservableCollection<SourceDocumentsSalesInvoicesInvoiceLine> CurrentInvoiceLines
        {
            get { return currentInvoiceLines; }
            set
            {
                currentInvoiceLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoiceViewModel>(x => x.CurrentInvoiceLines));
            }
        }

        Customer invoiceCustomer;
        public Customer InvoiceCustomer
        {
            get { return invoiceCustomer; }
            set
            {
                invoiceCustomer = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoiceViewModel>(x => x.InvoiceCustomer));
            }
        }

        ResumoIva[] resumo;
        public ResumoIva[] Resumo
        {
            get { return resumo; }
            set
            {
                resumo = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoiceViewModel>(x => x.Resumo));
            }
        }

        /// <summary>
        /// CurrentInvoice is cleared first, but its setter returns early on null, so the lines and
        /// certification text must be cleared here as well.
        /// </summary>
        internal override void ResetSaftFile()
        {
            CurrentInvoice = null;
            CurrentInvoiceLines = null;
            Resumo = null;
            StringCertificacao = null;
        }

        string stringCertificacao;
        public string StringCertificacao
        {
            get { return stringCertificacao; }
            set
            {
                stringCertificacao = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoiceViewModel>(x => x.StringCertificacao));
            }
        }

        /// <summary>
        /// A hash that is null, empty, or not exactly 172 characters long gives the placeholder
        /// text. Otherwise the characters at indexes 0, 10, 20 and 30 are joined and followed by
        /// the header's software certificate number.
        /// </summary>
        void GetCertificationString()
        {
            if (string.IsNullOrEmpty(CurrentInvoice.Hash) ||
                CurrentInvoice.Hash.Length != 172)
            {
                StringCertificacao = "Sem informação";
            }
            else
            {
                StringCertificacao = string.Format("{0}{1}{2}{3}-Processado por Programa Certificado n.º {4}/AT",
                    CurrentInvoice.Hash[0], CurrentInvoice.Hash[10], CurrentInvoice.Hash[20], CurrentInvoice.Hash[30],
                    SaftAnalyser.Instance.SaftFile.Header.SoftwareCertificateNumber);
            }
        }

        /// <summary>
        /// Lines are grouped by tax code and rate. For example, two lines of 100 and 50 at rate 23
        /// give one entry with base 150, tax 100·0.23 + 50·0.23 = 34.5, and the rate formatted as a
        /// percentage of 0.23.
        /// </summary>
        void GetTaxResume()
        {
            Resumo = (from l in CurrentInvoiceLines
                      group l by new { l.Tax.TaxCode, l.Tax.Item } into g
                      select new ResumoIva()
                      {
                          Codigo = g.Key.TaxCode,
                          Taxa = (g.Key.Item * 0.01m).ToString("p"),
                          Valor = g.Sum(linha=>linha.Item * linha.Tax.Item * 0.01m),
                          Incidencia=g.Sum(linha=>linha.Item)
                      }).ToArray();
            
        }
        #endregion

        #region Commands

        public SimpleCommand<object, object> DoOpenExcelCommand { get; set; }

        /// <summary>
        /// Exports the invoice's own Line array, not the observable copy.
        /// </summary>
        void OpenExcel(object args)
        {
            OpenInvoiceInExcel(CurrentInvoice, CurrentInvoice.Line);

        }

        /// <summary>
        /// Export is enabled only when the invoice has at least one line in the observable
        /// collection.
        /// </summary>
        internal bool CanOpenExcel(object args)
        {
            return CurrentInvoiceLines != null && CurrentInvoiceLines.Count > 0;
        }

        /// <summary>
        /// Static, so it needs no view model instance, and a null invoice does nothing. It reads
        /// DocumentStatus, DocumentTotals and SpecialRegimes without null checks, and int.Parse
        /// throws if Period is not a whole number.
        /// </summary>
        internal static void OpenInvoiceInExcel(SourceDocumentsSalesInvoicesInvoice CurrentInvoice, SourceDocumentsSalesInvoicesInvoiceLine[] lines)
        {
            if (CurrentInvoice != null)
            {
                DataTable tableInvoice = new DataTable("Invoice");
                tableInvoice.Columns.Add("InvoiceNo", typeof(string));
                tableInvoice.Columns.Add("Estado", typeof(string));
                tableInvoice.Columns.Add("Data documento", typeof(DateTime));
                tableInvoice.Columns.Add("Data sistema", typeof(DateTime));
                tableInvoice.Columns.Add("Total s/ IVA", typeof(decimal));
                tableInvoice.Columns.Add("Total", typeof(decimal));
                tableInvoice.Columns.Add("Total imposto", typeof(decimal));
                tableInvoice.Columns.Add("Cliente", typeof(string));
                tableInvoice.Columns.Add("Periodo", typeof(int));
                tableInvoice.Columns.Add("Autofacturação", typeof(string));
                tableInvoice.Columns.Add("Transacção", typeof(string));
                tableInvoice.Columns.Add("Hash", typeof(string));
                tableInvoice.Columns.Add("Hash Test", typeof(string));
                tableInvoice.Columns.Add("Hash Control", typeof(string));

                // Values are passed in the same order as the columns above; reordering either list
                // shifts data into the wrong columns or fails type conversion.
                tableInvoice.Rows.Add(CurrentInvoice.InvoiceNo, CurrentInvoice.DocumentStatus.InvoiceStatus.ToString(),
                    CurrentInvoice.InvoiceDate, CurrentInvoice.SystemEntryDate, CurrentInvoice.DocumentTotals.NetTotal,
                    CurrentInvoice.DocumentTotals.GrossTotal, CurrentInvoice.DocumentTotals.TaxPayable, CurrentInvoice.CustomerID,
                    int.Parse(CurrentInvoice.Period), CurrentInvoice.SpecialRegimes.SelfBillingIndicator, CurrentInvoice.TransactionID,
                    CurrentInvoice.Hash, CurrentInvoice.HashTest, CurrentInvoice.HashControl);

                ExcelPackage package = new ExcelPackage();

                ExcelWorksheet ws = package.Workbook.Worksheets.Add("SAFT Invoice");
                // The header takes row 1 and the single invoice takes row 2, so only row 2 is
                // formatted: C and D are the two dates, and E to G are the three totals.
                ws.Cells["C2"].Style.Numberformat.Format = "yyyy-MM-dd";
                ws.Cells["D2"].Style.Numberformat.Format = "yyyy-MM-dd hh:mm:ss";
                ws.Cells["E2"].Style.Numberformat.Format = "#,##0.00";
                ws.Cells["F2"].Style.Numberformat.Format = "#,##0.00";
                ws.Cells["G2"].Style.Numberformat.Format = "#,##0.00";

                ws.Cells["A1"].LoadFromDataTable(tableInvoice, true, OfficeOpenXml.Table.TableStyles.Medium9);
                // Column widths are fitted over the whole used range after the data is loaded.
                ws.Cells[ws.Dimension.Address].AutoFitColumns();

                // A null array leaves the workbook with the invoice sheet only.
                if (lines != null)
                {
                    DataTable tableLines = new DataTable("InvoiceLines");
                    tableLines.Columns.Add("Nº linha", typeof(int));
                    tableLines.Columns.Add("Código produto", typeof(string));
                    tableLines.Columns.Add("Descrição produto", typeof(string));
                    tableLines.Columns.Add("Quantidade", typeof(decimal));
                    tableLines.Columns.Add("Preço unitário", typeof(decimal));
                    tableLines.Columns.Add("Valor", typeof(decimal));
                    tableLines.Columns.Add("Desconto", typeof(decimal));
                    tableLines.Columns.Add("Tipo operação", typeof(string));
                    tableLines.Columns.Add("Imposto", typeof(decimal));
                    tableLines.Columns.Add("Isenção imposto", typeof(string));
                    tableLines.Columns.Add("Unidade medida", typeof(string));
                    tableLines.Columns.Add("Data", typeof(DateTime));
                    tableLines.Columns.Add("Descrição", typeof(string));
                    tableLines.Columns.Add("DocNumber", typeof(string));

                    foreach (var item in lines)
                    {
                        tableLines.Rows.Add(
                            item.LineNumber, item.ProductCode, item.ProductDescription, item.Quantity, item.UnitPrice,
                            item.Item, item.SettlementAmount, item.ItemElementName.ToString(),
                            item.Tax.Item, item.TaxExemptionReason, item.UnitOfMeasure,
                            item.TaxPointDate, item.Description, item.InvoiceNo
                            );

                    }


                    var ws2 = package.Workbook.Worksheets.Add("SAFT Invoice Lines");
                    // Data rows run from 2 to Length + 1 under the header row. For example, 3
                    // lines fill rows 2 to 4, and column L holds the tax point date.
                    ws2.Cells["L2:L" + (lines.Length + 1)].Style.Numberformat.Format = "yyyy-MM-dd hh:mm:ss";
                    ws2.Cells["D2:D" + (lines.Length + 1)].Style.Numberformat.Format = "#,##0.00";
                    ws2.Cells["E2:E" + (lines.Length + 1)].Style.Numberformat.Format = "#,##0.00";
                    ws2.Cells["F2:F" + (lines.Length + 1)].Style.Numberformat.Format = "#,##0.00";
                    ws2.Cells["G2:G" + (lines.Length + 1)].Style.Numberformat.Format = "#,##0.00";
                    // Quantity, unit price, amount and discount get a totals row just below the
                    // data. With 3 lines, D5 holds SUM(D2:D4).
                    ws2.Cells["D" + (lines.Length + 2)].Formula = "SUM(D2:D" + (lines.Length + 1) + ")";
                    ws2.Cells["E" + (lines.Length + 2)].Formula = "SUM(E2:E" + (lines.Length + 1) + ")";
                    ws2.Cells["F" + (lines.Length + 2)].Formula = "SUM(F2:F" + (lines.Length + 1) + ")";
                    ws2.Cells["G" + (lines.Length + 2)].Formula = "SUM(G2:G" + (lines.Length + 1) + ")";

                    ws2.Cells["A1"].LoadFromDataTable(tableLines, true, OfficeOpenXml.Table.TableStyles.Medium9);
                    ws2.Cells[ws2.Dimension.Address].AutoFitColumns();
                }
                // A random file name in the temp folder keeps repeated exports from overwriting
                // each other.
                System.IO.FileInfo fi = new System.IO.FileInfo(System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xlsx");
                package.SaveAs(fi);

                // Opens the saved workbook with whatever application is associated with .xlsx
                // files.
                Process.Start(fi.FullName);
            }
        }

        #endregion
    }
}
