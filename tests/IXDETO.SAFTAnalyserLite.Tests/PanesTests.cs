/*
 * Each test shows a pane through the shared Workspace singleton, or builds a document view model
 * directly, then loads Data/saft_panes.xml through the workspace and checks the result. It checks
 * that the pane exposes the AuditFile the SaftAnalyser singleton now holds, and that filters,
 * focus messages, selections and commands narrow or route that data. Several panes are shown
 * before the file is opened, so they are already in the workspace when the load happens. Exports
 * are checked by finding the one new .xlsx in the temp folder, reading it into memory and deleting
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;
using OfficeOpenXml;
using Xunit;

namespace IXDETO.SAFTAnalyserLite.Tests
{
    /// <summary>
    /// The panes as the workspace shows them, filled by opening Data/saft_panes.xml.
    /// </summary>
    public class PanesTests
    {
        /// <summary>
        /// Resolved under the test output directory, so the sample must be copied to Data there;
        /// DroppedFileOpensThroughTheSaftPane also expects saft_1.03.xml beside it.
        /// </summary>
        static readonly string SampleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "saft_panes.xml");

        /// <summary>
        /// Loads through the workspace rather than the analyser, then returns whatever AuditFile
        /// the analyser singleton holds after the load.
        /// </summary>
        static AuditFile Open()
        {
            Workspace.Instance.OpenSaftFile(SampleFile);
            return SaftAnalyser.Instance.SaftFile;
        }

        /// <summary>
        /// The cast throws if the part opens a view model of another type, which fails the calling
        /// test at once rather than later on a null.
        /// </summary>
        static T Pane<T>(SaftPart part) where T : DocumentViewModel
        {
            Workspace.Instance.ShowSaftPart(part);
            return (T)Workspace.Instance.ActiveDocument;
        }

        /// <summary>
        /// Projects rows to their Pk in the pane's own order, so asserts compare keys and order
        /// without depending on row types.
        /// </summary>
        static string[] Keys(IEnumerable<BaseData> rows)
        {
            return rows.Select(r => r.Pk).ToArray();
        }

        /// <summary>
        /// Runs an export and reads back the workbook it wrote to the temp folder. Handing it to the
        /// system's opener fails under Mono ('Access denied'); on Windows it opens.
        /// </summary>
        static ExcelPackage Export(Action export)
        {
            // Snapshot of the workbooks already in the temp folder, so the export's file is found
            // by difference afterwards.
            var before = new HashSet<string>(Directory.GetFiles(Path.GetTempPath(), "*.xlsx"));
            // Record.Exception captures a throw instead of failing here; only a Win32Exception is
            // tolerated, and the message shows any other error's text.
            var error = Record.Exception(export);
            Assert.True(error == null || error is Win32Exception, Convert.ToString(error));
            // Single fails if the export wrote no workbook or more than one appeared in the
            // meantime.
            var written = Directory.GetFiles(Path.GetTempPath(), "*.xlsx").Single(f => !before.Contains(f));
            // The bytes are read into a MemoryStream first so the file can be deleted while the
            // package stays usable; the caller disposes it.
            var package = new ExcelPackage(new MemoryStream(File.ReadAllBytes(written)));
            File.Delete(written);
            return package;
        }

        [Fact]
        public void HeaderShowsTheOpenedFile()
        {
            var header = new HeaderViewModel();
            // The header pane is shown before the file is loaded, so the company name proves it
            // picked up the later load.
            Workspace.Instance.ShowDocument(header);
            Open();
            Assert.Equal("Painéis Lda", header.Cabecalho.CompanyName);
        }

        [Fact]
        public void CustomersFilterAndFocus()
        {
            var pane = Pane<CustomersViewModel>(SaftPart.Customers);
            var file = Open();
            // Same, not Equal: with no filter the pane exposes the file's own array, not a copy.
            Assert.Same(file.MasterFiles.Customer, pane.Customers);

            pane.Filter = "PORTO@";
            Assert.Equal(new[] { "C2" }, Keys(pane.Customers));
            // An empty filter brings back both customers.
            pane.Filter = "";
            Assert.Equal(2, pane.Customers.Length);

            // The focus message matches the ID ignoring case ("c2" selects C2), and an ID that is
            // not in the file clears the selection to null.
            Mediator.Instance.NotifyColleagues("FOCUS_CUSTOMER", "c2");
            Assert.Equal("C2", pane.Customer.CustomerID);
            Mediator.Instance.NotifyColleagues("FOCUS_CUSTOMER", "C9");
            Assert.Null(pane.Customer);
        }

        [Fact]
        public void SuppliersFilter()
        {
            var pane = Pane<SupplierViewModel>(SaftPart.Supplier);
            Open();
            pane.Filter = "braga";
            Assert.Equal(new[] { "S1" }, Keys(pane.Suppliers));
            // A null filter behaves like an empty one and restores both suppliers.
            pane.Filter = null;
            Assert.Equal(2, pane.Suppliers.Length);
        }

        [Fact]
        public void ProductsFilter()
        {
            var pane = Pane<ProdutsViewModel>(SaftPart.Products);
            var file = Open();
            Assert.Same(file.MasterFiles.Product, pane.Products);
            // The accented filter finds P2, so accented text is matched as typed.
            pane.Filter = "lápis";
            Assert.Equal(new[] { "P2" }, Keys(pane.Products));
            pane.Filter = "";
            Assert.Equal(2, pane.Products.Length);
        }

        [Fact]
        public void TaxTableFilterAndFocus()
        {
            var pane = Pane<TaxViewModel>(SaftPart.Tax);
            Open();
            pane.Filter = "reduz";
            Assert.Equal(new[] { "IVA:PT:RED" }, Keys(pane.TaxTable));
            // "iva" matches both rows, whose keys read like IVA:PT:RED, while "reduz" matched only
            // one.
            pane.Filter = "iva";
            Assert.Equal(2, pane.TaxTable.Length);
            pane.Filter = "";

            // FocusTax takes a type:country:code key ignoring case; NOR is found, while ISE is
            // absent from the table and leaves Tax null.
            pane.FocusTax("iva:pt:nor");
            Assert.Equal("NOR", pane.Tax.TaxCode);
            pane.FocusTax("IVA:PT:ISE");
            Assert.Null(pane.Tax);
        }

        [Fact]
        public void GeneralLedgerFilter()
        {
            var pane = Pane<GeneralLedgerViewModel>(SaftPart.GeneralLedger);
            Open();
            pane.Filter = "vendas";
            Assert.Equal(new[] { "71" }, Keys(pane.GeneralLedger));
            pane.Filter = "";
            Assert.Equal(2, pane.GeneralLedger.Length);
        }

        [Fact]
        public void LedgerEntriesTotalsAndFilters()
        {
            var pane = Pane<GeneralLedgerEntriesViewModel>(SaftPart.GeneralLedgerEntries);
            string declaredWhenNotified = null;
            // The handler reads TotalCredit at the moment its notification fires, proving the
            // value is already set when PropertyChanged is raised.
            pane.PropertyChanged += (s, e) => { if (e.PropertyName == "TotalCredit") declaredWhenNotified = pane.TotalCredit; };
            Open();

            // Two transactions in three journals, one of them empty.
            var total = 49.20m.ToString("c");
            // Compared as text in the current culture's currency format, the same way the pane
            // formats it.
            Assert.Equal(total, declaredWhenNotified);
            Assert.Equal(2, pane.DocNumberOfEntries);
            Assert.Equal(total, pane.DocTotalCredit);
            Assert.Equal(total, pane.DocTotalDebit);

            // "caixa" must leave exactly one journal, and it must hold exactly one transaction, or
            // Single throws.
            pane.FilterGeneralLedgerEntriesJournal = "caixa";
            pane.Journal = pane.GeneralLedgerEntriesJournal.Single();
            pane.Transaction = pane.Transactions.Single();
            Assert.Equal(2, pane.TransactionLines.Length);
            // The line filter keeps only the line for account 211 out of the transaction's two.
            pane.FilterTransactionLines = "creditamount";
            Assert.Equal("211", pane.TransactionLines.Single().AccountID);
            pane.FilterGeneralLedgerEntriesJournal = "";
            // Clearing the journal filter brings back all three journals, the empty one included.
            Assert.Equal(3, pane.GeneralLedgerEntriesJournal.Length);
        }

        [Fact]
        public void InvoicesOpenTheSelectedInvoice()
        {
            var pane = Pane<InvoicesViewModel>(SaftPart.Invoices);
            var file = Open();
            Assert.Same(file.SourceDocuments.SalesInvoices.Invoice, pane.Invoices);
            // The command stays disabled while no invoice is current.
            Assert.False(pane.ShowInvoiceDetailsCommand.CanExecute(null));

            // Selecting an invoice fills its lines in file order.
            pane.CurrentInvoice = pane.Invoices[0];
            Assert.Equal(new[] { "P1", "P2" }, pane.CurrentInvoiceLines.Select(l => l.ProductCode));
            // The command opens an InvoiceViewModel as the active document holding the same
            // invoice object.
            pane.ShowInvoiceDetailsCommand.Execute(null);
            Assert.Same(pane.CurrentInvoice, Assert.IsType<InvoiceViewModel>(Workspace.Instance.ActiveDocument).CurrentInvoice);
        }

        [Fact]
        public void InvoiceDocumentAndExcelExport()
        {
            var invoices = Open().SourceDocuments.SalesInvoices.Invoice;
            // Built straight from the invoice, with no workspace involved.
            var doc = new InvoiceViewModel(invoices[0]);
            Assert.Equal("C1", doc.InvoiceCustomer.CustomerID);
            Assert.Equal(2, doc.CurrentInvoiceLines.Count);
            Assert.Equal("AKUe-Processado por Programa Certificado n.º 9999/AT", doc.StringCertificacao);
            // The third invoice lacks the certification data, so the fixed fallback text is shown.
            Assert.Equal("Sem informação", new InvoiceViewModel(invoices[2]).StringCertificacao);
            // One summary row per tax rate: 20 at 23% gives 4.6 and 5 at 6% gives 0.3.
            Assert.Equal(new[] { 20m, 5m }, doc.Resumo.Select(r => r.Incidencia));
            Assert.Equal(new[] { 4.6m, 0.3m }, doc.Resumo.Select(r => r.Valor));

            using (var book = Export(() => doc.DoOpenExcelCommand.Execute(null)))
            {
                // Row 1 holds headers, so the first invoice's number is in A2.
                Assert.Equal("FT A/1", book.Workbook.Worksheets["SAFT Invoice"].Cells["A2"].Value);
                var lines = book.Workbook.Worksheets["SAFT Invoice Lines"];
                Assert.Equal("P2", lines.Cells["B3"].Value);
                // The total sits right below the two line rows, F2 and F3, as a live SUM formula.
                Assert.Equal("SUM(F2:F3)", lines.Cells["F4"].Formula);
            }
        }

        [Fact]
        public void InvoicesSummaryLeavesCancelledOut()
        {
            var pane = Pane<InvoicesSummaryViewModel>(SaftPart.InvoicesSummary);
            Open();
            var ft = pane.Resumo.Single(r => r.TipoDocumento == InvoiceType.FT);
            // One FT counted: 25 net plus 4.9 tax gives 29.9, with cancelled documents left out of
            // the count and the sums.
            Assert.Equal(new object[] { 1, 25m, 4.9m, 29.9m }, new object[] { ft.NumeroDocumentos, ft.TotalSemIva, ft.TotalImposto, ft.Total });
            Assert.Equal(10.6m, pane.Resumo.Single(r => r.TipoDocumento == InvoiceType.FS).Total);
        }

        [Fact]
        public void PaymentsTotalsFiltersExportAndCommands()
        {
            var pane = Pane<PaymentsViewModel>(SaftPart.Payments);
            Open();
            // RC A/2 is cancelled (status A): left out of the computed total, as in the file's.
            Assert.Equal(2, pane.DocNumberOfEntries);
            Assert.Equal(20m.ToString("c"), pane.DocTotalCredit);
            // The total computed from the payments matches the total declared in the file.
            Assert.Equal(pane.TotalCredit, pane.DocTotalCredit);

            // A range of 1 to 20 January 2014 keeps only RC A/1.
            pane.FiltroDataInicio = new DateTime(2014, 1, 1);
            pane.FiltroDataFim = new DateTime(2014, 1, 20);
            Assert.Equal(new[] { "RC A/1" }, Keys(pane.Payment));
            // The text filter then yields RC A/2, which the date range alone left out, so the two
            // filters do not narrow together.
            pane.FilterPayment = "c2";
            Assert.Equal(new[] { "RC A/2" }, Keys(pane.Payment));
            // Reloading puts the file's own array back even though the text filter still reads
            // "c2".
            Open();
            Assert.Same(SaftAnalyser.Instance.SaftFile.SourceDocuments.Payments.Payment, pane.Payment);
            pane.FilterPayment = "";
            Assert.Equal(2, pane.Payment.Length);

            pane.CurrentPayment = pane.Payment[0];
            // DocGrossTotal follows the current payment: 24.6 for the first and 61.5 for the
            // second.
            Assert.Equal(24.6m.ToString("c"), pane.DocGrossTotal);
            // The line filter persists across selections: it empties the first payment's lines and
            // keeps the second payment's single line.
            pane.FilterLines = "fs a";
            Assert.Empty(pane.CurrentPaymentLines);
            pane.CurrentPayment = pane.Payment[1];
            Assert.Equal(61.5m.ToString("c"), pane.DocGrossTotal);
            Assert.Same(pane.Payment[1].Line.Single(), pane.CurrentPaymentLines.Single());
            pane.CurrentPayment = pane.Payment[0];
            // With ShowAllLines on, lines come from every payment and are still filtered, so only
            // the second payment's line remains until the filter is cleared.
            pane.ShowAllLines = true;
            Assert.Same(pane.Payment[1].Line.Single(), pane.CurrentPaymentLines.Single());
            pane.FilterLines = "";
            Assert.Equal(2, pane.CurrentPaymentLines.Length);
            using (var book = Export(() => pane.DoOpenExcelCommand.Execute(null)))
                Assert.Equal("FS A/1", book.Workbook.Worksheets["SAFT Payment Lines"].Cells["I5"].Value);
            pane.ShowAllLines = false;

            // From the payments pane this command opens a PaymentViewModel, and
            // ShowCustomerCommand opens the customers pane focused on the payment's customer.
            pane.ShowInvoiceDetailsCommand.Execute(null);
            Assert.Same(pane.CurrentPayment, Assert.IsType<PaymentViewModel>(Workspace.Instance.ActiveDocument).CurrentPayment);
            pane.ShowCustomerCommand.Execute(null);
            Assert.Equal("C1", Assert.IsType<CustomersViewModel>(Workspace.Instance.ActiveDocument).Customer.CustomerID);
        }

        /// <summary>
        /// A file without the optional parts, then one whose payments section holds no receipts: the
        /// panes stay empty, and their filters and switches have nothing to work on.
        /// </summary>
        [Fact]
        public void PanesOfAFileWithoutTheirPartStayEmpty()
        {
            // Every pane is created before the first load; the ledger handler is attached only
            // after it, so it sees only the later loads.
            var ledger = Pane<GeneralLedgerEntriesViewModel>(SaftPart.GeneralLedgerEntries);
            var accounts = Pane<GeneralLedgerViewModel>(SaftPart.GeneralLedger);
            var suppliers = Pane<SupplierViewModel>(SaftPart.Supplier);
            var products = Pane<ProdutsViewModel>(SaftPart.Products);
            var taxes = Pane<TaxViewModel>(SaftPart.Tax);
            var payments = Pane<PaymentsViewModel>(SaftPart.Payments);
            Open();
            // Starts as "" so the later null assertion proves that a notification carrying a null
            // total actually fired.
            string declared = "";
            ledger.PropertyChanged += (s, e) => { if (e.PropertyName == "TotalCredit") declared = ledger.TotalCredit; };
            var sample = File.ReadAllText(SampleFile);
            var noParts = Path.GetTempFileName();
            // The backreference closes each removed element on its own tag, the lazy .*? stops at
            // the first closing tag, and Singleline lets . cross lines; the Header stays.
            File.WriteAllText(noParts, Regex.Replace(sample, @"<(GeneralLedger|Supplier|Product|TaxTable|GeneralLedgerEntries|SourceDocuments)>.*?</\1>", "", RegexOptions.Singleline));
            var noReceipts = Path.GetTempFileName();
            // Every Payment element is removed, but the Payments wrapper stays, so the section
            // exists with no receipts.
            File.WriteAllText(noReceipts, Regex.Replace(sample, "<Payment>.*?</Payment>", "", RegexOptions.Singleline));
            try
            {
                Workspace.Instance.OpenSaftFile(noParts);
                Assert.Equal("Painéis Lda", SaftAnalyser.Instance.SaftFile.Header.CompanyName);
                Assert.Null(declared);
                ledger.FilterGeneralLedgerEntriesJournal = "compras";
                ledger.FilterTransactions = "1";
                ledger.FilterTransactionLines = "1";
                accounts.Filter = "caixa";
                suppliers.Filter = "braga";
                products.Filter = "caneta";
                taxes.Filter = "iva";
                payments.FilterPayment = "rc";
                // The switch is flipped both ways on absent data only to show it does not throw.
                payments.ShowAllLines = true;
                payments.ShowAllLines = false;
                // Every listed collection must be null, not empty.
                Assert.All(new object[] { ledger.GeneralLedgerEntriesJournal, ledger.Transactions, ledger.TransactionLines, accounts.GeneralLedger,
                    suppliers.Suppliers, products.Products, taxes.TaxTable, payments.Payments, payments.Payment, payments.CurrentPaymentLines }, Assert.Null);

                Workspace.Instance.OpenSaftFile(noReceipts);
                // The wrapper is present, but Payment stays null through date, text and line
                // switches.
                Assert.NotNull(payments.Payments);
                payments.FiltroDataInicio = new DateTime(2014, 1, 1);
                payments.FilterPayment = "rc";
                payments.ShowAllLines = true;
                Assert.Null(payments.Payment);
                Assert.Null(payments.CurrentPaymentLines);
            }
            finally
            {
                // The switch and the filter are put back even when an assertion fails, before the
                // temp copies are deleted.
                payments.ShowAllLines = false;
                payments.FilterPayment = "";
                File.Delete(noParts);
                File.Delete(noReceipts);
            }
        }

        [Fact]
        public void PaymentDocumentAndExcelExport()
        {
            var doc = new PaymentViewModel(Open().SourceDocuments.Payments.Payment[0]);
            Assert.Equal("C1", doc.PaymentCustomer.CustomerID);
            // The first receipt carries a single tax summary row worth 4.6.
            Assert.Equal(4.6m, doc.Resumo.Single().Valor);

            using (var book = Export(() => doc.DoOpenExcelCommand.Execute(null)))
            {
                // Row 1 holds headers, so the receipt's number is in A2.
                Assert.Equal("RC A/1", book.Workbook.Worksheets["SAFT Payment"].Cells["A2"].Value);
                var lines = book.Workbook.Worksheets["SAFT Payment Lines"];
                Assert.Equal("FT A/1", lines.Cells["I3"].Value);
                // The total formula sits in B6, right under the four line rows B2 to B5.
                Assert.Equal("SUM(B2:B5)", lines.Cells["B6"].Formula);
            }
        }

        [Fact]
        public void MovementOfGoodsShowsTheSelectedLines()
        {
            var pane = Pane<MovementOfGoodsViewModel>(SaftPart.MovementOfGoods);
            var file = Open();
            Assert.Same(file.SourceDocuments.MovementOfGoods.StockMovement, pane.StockMovements);
            pane.CurrentStockMovement = pane.StockMovements.Single();
            // Selecting the single movement fills its one line.
            Assert.Equal("P1", pane.CurrentStockMovementLines.Single().ProductCode);
        }

        [Fact]
        public void WorkingDocumentsShowTheSelectedLines()
        {
            var pane = Pane<WorkingDocumentsViewModel>(SaftPart.WorkingDocuments);
            var file = Open();
            Assert.Same(file.SourceDocuments.WorkingDocuments.WorkDocument, pane.WorkDocuments);
            pane.CurrentWorkDocument = pane.WorkDocuments.Single();
            // Selecting the single working document fills its one line.
            Assert.Equal("P2", pane.CurrentWorkDocumentLines.Single().ProductCode);
        }

        [Fact]
        public void PartsToolOpensEveryPart()
        {
            Open();
            var tool = new SaftPartsViewModel();
            Assert.True(tool.DoOpenSaftPartCommand.CanExecute(null));
            // Each part opens a view model named after it plus ViewModel; only Products breaks the
            // rule with ProdutsViewModel.
            foreach (var part in tool.SaftParts)
            {
                // The command takes the part wrapped in EventToCommandArgs, as the view's event
                // binding passes it.
                tool.DoOpenSaftPartCommand.Execute(new EventToCommandArgs(part));
                Assert.Equal(part.Name == SaftPart.Products ? "ProdutsViewModel" : part.Name + "ViewModel",
                    Workspace.Instance.ActiveDocument.GetType().Name);
            }
        }

        /// <summary>
        /// SaftView's drop sends OPEN_SAFT_FILE; SaftViewModel's constructor reaches ServiceResolver
        /// (WPF), so the pane is made without it and registered as its constructor does.
        /// </summary>
        [Fact]
        public async Task DroppedFileOpensThroughTheSaftPane()
        {
            // GetUninitializedObject skips the constructor, so no field initialiser runs; only
            // registration with the mediator is then done by hand.
            var saft = (SaftViewModel)FormatterServices.GetUninitializedObject(typeof(SaftViewModel));
            Mediator.Instance.Register(saft);
            // A different file is loaded first, so the later asserts prove the message switched
            // files.
            Workspace.Instance.OpenSaftFile(Path.Combine(Path.GetDirectoryName(SampleFile), "saft_1.03.xml"));

            // The async form is awaited, so the load has finished before the asserts read the
            // analyser.
            await Mediator.Instance.NotifyColleaguesAsync("OPEN_SAFT_FILE", SampleFile);
            Assert.Equal(SampleFile, SaftAnalyser.Instance.SaftFileName);
            Assert.Equal("Painéis Lda", SaftAnalyser.Instance.SaftFile.Header.CompanyName);

            // A path that does not exist leaves the pane's file name on the sample.
            Mediator.Instance.NotifyColleagues("OPEN_SAFT_FILE", SampleFile + ".missing");
            Assert.Equal(SampleFile, saft.SaftFileName);
            // Keeps the pane reachable to the end so its mediator registration is not lost to
            // garbage collection.
            GC.KeepAlive(saft);
        }
    }
}
