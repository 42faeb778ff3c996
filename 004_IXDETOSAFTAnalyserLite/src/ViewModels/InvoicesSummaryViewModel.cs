/*
 * Builds the summary pane's rows: one per sales-invoice type in the open file, each with its
 * document count and its net, tax and gross totals. The pane registers with the mediator so that
 * LoadInvoicesSummary runs when SAFT_FILE_OPENED is broadcast with the new model. ResetSaftFile
 * empties the pane before another file loads. Resumo is recomputed in full on each open, and its
 * setter raises the change notification the view binds to.
 */
#region Imports

using System.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

#endregion Imports

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// Sums the sales invoices of the open file by document type.
    /// </summary>
    public class InvoicesSummaryViewModel : DocumentPartViewModel
    {
        public InvoicesSummaryViewModel()
            : base("Resumo documentos")
        {
            // In the designer there is no mediator registration, so the pane never receives a file
            // there.
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            Resumo = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadInvoicesSummary(AuditFile saft)
        {
            // A file without sales invoices leaves Resumo at the null that ResetSaftFile set.
            if (saft != null && saft.SourceDocuments != null && saft.SourceDocuments.SalesInvoices != null)
                Resumo = Resumir(saft.SourceDocuments.SalesInvoices.Invoice);
        }

        /// <summary>
        /// One row per invoice type; cancelled invoices (status A) are left out, as in the
        /// computed totals of the payments pane.
        /// </summary>
        private static ResumoDocumentos[] Resumir(SourceDocumentsSalesInvoicesInvoice[] invoices)
        {
            // Example: two FT invoices netting 100 and 50, with tax 23 and 11.50, plus one
            // cancelled FT, give a single FT row with 2 documents, 150 net, 34.50 tax and 184.50
            // total. Rows follow the order in which each type first appears.
            return invoices.Where(i => i.DocumentStatus.InvoiceStatus != InvoiceStatus.A)
                           .GroupBy(i => i.InvoiceType)
                           .Select(g => new ResumoDocumentos
                           {
                               TipoDocumento = g.Key,
                               NumeroDocumentos = g.Count(),
                               TotalSemIva = g.Sum(i => i.DocumentTotals.NetTotal),
                               TotalImposto = g.Sum(i => i.DocumentTotals.TaxPayable),
                               Total = g.Sum(i => i.DocumentTotals.GrossTotal)
                           })
                           .ToArray();
        }

        private ResumoDocumentos[] resumo;
        public ResumoDocumentos[] Resumo
        {
            get { return resumo; }
            set
            {
                resumo = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoicesSummaryViewModel>(x => x.Resumo));
            }
        }
    }

    /// <summary>
    /// A row of the invoices summary.
    /// </summary>
    public class ResumoDocumentos
    {
        public InvoiceType TipoDocumento { get; set; }
        public int NumeroDocumentos { get; set; }
        public decimal TotalSemIva { get; set; }
        public decimal TotalImposto { get; set; }
        public decimal Total { get; set; }
    }
}
