/*
 * Opens SAF-T sample files of versions 1.01, 1.02 and 1.03 through the shared Workspace. A
 * Mediator listener observes what is broadcast to the panes. Older versions are checked field by
 * field after conversion to the current model. A truncated file is checked to report an error and
 * clear the loaded state. Workspace, SaftAnalyser and Mediator are singletons shared across tests,
 * so the tests run sequentially and each one clears or reuses panes left by the last.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXDETO.SAFTAnalyserLite.Tests
{
    /// <summary>
    /// Opening each version through Workspace.
    /// </summary>
    public class OpenFileTests
    {
        /// <summary>
        /// Receives what the workspace broadcasts, as the panes do.
        /// </summary>
        internal class Listener
        {
            /// <summary>
            /// Set by the SAFT_FILE_OPENED broadcast; the test compares it with the analyser's
            /// current file.
            /// </summary>
            internal AuditFile Opened;
            internal string Exception;
            /// <summary>
            /// The error test waits on this event rather than reading Exception at once.
            /// </summary>
            internal readonly ManualResetEventSlim ExceptionFound = new ManualResetEventSlim();

            internal Listener()
            {
                // Registers this instance so its attributed methods receive the named messages.
                Mediator.Instance.Register(this);
            }

            [MediatorMessageSink("SAFT_FILE_OPENED")]
            void OnOpened(AuditFile file)
            {
                Opened = file;
            }

            [MediatorMessageSink("EXCEPTION_FOUND")]
            void OnException(string message)
            {
                Exception = message;
                ExceptionFound.Set();
            }
        }

        static string Sample(string name)
        {
            // Sample files are read from a Data folder beside the test assembly.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        static AuditFile Open(string name, Listener listener)
        {
            // Assertions run right after this call, so the opened message must have arrived by the
            // time OpenSaftFile returns on success.
            Workspace.Instance.OpenSaftFile(Sample(name));
            Assert.Same(SaftAnalyser.Instance.SaftFile, listener.Opened);
            Assert.NotNull(listener.Opened);
            return listener.Opened;
        }

        [Fact]
        public void OpensVersion103AndFillsThePanes()
        {
            var listener = new Listener();
            // Removes any tax pane left by an earlier test. The tax pane read below is then shown
            // only after loading, while the customers pane already exists before the file opens.
            foreach (var pane in Workspace.Instance.Documents.OfType<TaxViewModel>().ToList())
                Workspace.Instance.Documents.Remove(pane);
            Workspace.Instance.ShowSaftPart(SaftPart.Customers);
            var customers = Workspace.Instance.Documents.OfType<CustomersViewModel>().Single();

            var file = Open("saft_1.03.xml", listener);
            Workspace.Instance.ShowSaftPart(SaftPart.Tax);

            Assert.Equal("Exemplo Lda", file.Header.CompanyName);
            Assert.Same(file.MasterFiles.Customer, customers.Customers);
            Assert.Same(file.MasterFiles.TaxTable, ((TaxViewModel)Workspace.Instance.ActiveDocument).TaxTable);
            // The workspace's file name must match the start of the full sample path, ignoring
            // case (index 0).
            Assert.Equal(0, Sample("saft_1.03.xml").IndexOf(Workspace.Instance.FicheiroSAFT, StringComparison.OrdinalIgnoreCase));
            // Keeps the listener reachable up to here, so it cannot be collected while its
            // messages are still expected.
            GC.KeepAlive(listener);
        }

        [Fact]
        public void OpensVersion101ConvertedToTheCurrentModel()
        {
            var listener = new Listener();
            var file = Open("saft_1.01.xml", listener);

            // The 1.01 sample holds one invoice; the checks below read fields filled in by
            // conversion to the current model.
            var invoice = file.SourceDocuments.SalesInvoices.Invoice.Single();
            Assert.Equal(InvoiceStatus.N, invoice.DocumentStatus.InvoiceStatus);
            Assert.Equal("0", invoice.SpecialRegimes.SelfBillingIndicator);
            Assert.Equal(new[] { "GR A/7" }, invoice.ShipFrom.DeliveryID);
            Assert.Equal(0.49m, invoice.DocumentTotals.Settlement.Single().SettlementAmount);
            Assert.Equal("FT A/1", invoice.Line[1].InvoiceNo);
            Assert.Equal("FT A/0", invoice.Line[1].References.Single().Reference);
            Assert.Equal(ItemChoiceType5.CreditAmount, invoice.Line[1].ItemElementName);
            Assert.Equal("Maia", file.MasterFiles.Customer.Single().ShipToAddress.Single().City);
            Assert.Equal(23m, file.MasterFiles.TaxTable.Single().Item);
            Assert.Equal(ItemChoiceType4.DebitAmount, file.GeneralLedgerEntries.Journal[0].Transaction[0].Line[0].ItemElementName);
            GC.KeepAlive(listener);
        }

        [Fact]
        public void OpensVersion102ConvertedToTheCurrentModel()
        {
            var listener = new Listener();
            var file = Open("saft_1.02.xml", listener);

            Assert.Equal(TaxAccountingBasis.I, file.Header.TaxAccountingBasis);
            // The 1.02 sample converts to two general ledger accounts.
            Assert.Equal(2, file.MasterFiles.GeneralLedger.Length);
            var invoice = file.SourceDocuments.SalesInvoices.Invoice.Single();
            Assert.Equal(SAFTPTSourceBilling.P, invoice.DocumentStatus.SourceBilling);
            Assert.Equal("FT A/1", invoice.Line[0].InvoiceNo);
            var movement = file.SourceDocuments.MovementOfGoods.StockMovement.Single();
            Assert.Equal(MovementType.GR, movement.MovementType);
            Assert.Equal(12.30m, movement.DocumentTotals.GrossTotal);
            Assert.Equal(ItemChoiceType7.CreditAmount, movement.Line.Single().ItemElementName);
            GC.KeepAlive(listener);
        }

        [Fact]
        public void UnreadableFileReachesTheUserAndClearsThePanes()
        {
            var listener = new Listener();
            Workspace.Instance.ShowSaftPart(SaftPart.Customers);
            Open("saft_1.03.xml", listener);
            // Cleared so that any later open broadcast would show up; the broken file must not
            // produce one.
            listener.Opened = null;
            var broken = Path.GetTempFileName();
            // The Header element is never closed, so reading the file fails.
            File.WriteAllText(broken, "<AuditFile xmlns=\"urn:OECD:StandardAuditFile-Tax:PT_1.03_01\"><Header>");
            try
            {
                Workspace.Instance.OpenSaftFile(broken);

                // The error arrives as an EXCEPTION_FOUND message; the test waits up to 10 seconds
                // for it.
                Assert.True(listener.ExceptionFound.Wait(TimeSpan.FromSeconds(10)));
                Assert.Null(listener.Opened);
                Assert.Null(SaftAnalyser.Instance.SaftFile);
                // The customers pane filled by the earlier open must now be empty.
                Assert.Null(Workspace.Instance.Documents.OfType<CustomersViewModel>().Single().Customers);
                // With no file open, any name (the same one too) opens again.
                Assert.True(broken.IndexOf(Workspace.Instance.FicheiroSAFT, StringComparison.OrdinalIgnoreCase) < 0);
            }
            finally
            {
                // Removes the temporary file even when an assertion above fails.
                File.Delete(broken);
            }
            GC.KeepAlive(listener);
        }
    }
}
