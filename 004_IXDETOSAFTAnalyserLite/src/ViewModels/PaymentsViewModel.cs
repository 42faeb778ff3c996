/*
 * Drives the receipts pane of an opened SAF-T file. Receipts arrive through the "SAFT_FILE_OPENED"
 * mediator message, or are read lazily from SaftAnalyser.Instance when first asked for. Assigning
 * Payments computes totals from the receipt lines next to the totals declared in the file, widens
 * the date filter to the receipts' status dates and fills the receipt grid. Selecting a receipt
 * computes its totals the same way and refreshes the line grid through the line filter. The date
 * and text filters each rebuild the grid from the file's full receipt list, so applying one
 * discards the result of the other.
 */
#region Imports

using System;
using System.ComponentModel.Composition;
using System.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

#endregion Imports

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class PaymentsViewModel : DocumentPartViewModel
    {
        #region Ctor

        /// <summary>
        /// The base constructor is given the pane title. In design mode it returns early, so there
        /// is no mediator registration and all three commands stay null.
        /// </summary>
        public PaymentsViewModel()
            : base("Recibos")
        {
            if (Designer.IsInDesignMode)
                return;

            // Registering with the mediator lets it call LoadPayments when a file is opened.
            Mediator.Instance.Register(this);

            DoOpenExcelCommand = new SimpleCommand<Object, Object>(CanOpenExcel, OpenExcel);
            ShowInvoiceDetailsCommand = new SimpleCommand<Object, Object>(CanShowInvoiceDetails, DoShowInvoiceDetails);
            ShowCustomerCommand = new SimpleCommand<Object, Object>(CanShowCustomer, DoShowCustomer);
            filtroDataInicio = DateTime.MinValue;
            // This goes through the property, so FilterPaymentsByDate runs. If a file is already
            // loaded, that call reads the lazy Payments getter and fills the grid without
            // computing any totals.
            FiltroDataFim = DateTime.MaxValue;
        }

        /// <summary>
        /// Clears the receipt list, the grid and both selections. The summary strings keep their
        /// last values.
        /// </summary>
        internal override void ResetSaftFile()
        {
            Payments = null;
            Payment = null;
            CurrentPayment = null;
            CurrentPaymentLines = null;
            CurrentPaymentLine = null;
        }

        /// <summary>
        /// Assigning Payments runs its setter, which computes totals and fills the grid. A file
        /// with no SourceDocuments leaves the previous receipts in place.
        /// </summary>
        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadPayments(AuditFile saft)
        {
            if (saft != null && saft.SourceDocuments != null)
                Payments = saft.SourceDocuments.Payments;
        }

        #endregion Ctor

        #region Main Properties

        private SourceDocumentsPayments payments;

        public SourceDocumentsPayments Payments
        {
            get
            {
                // This fallback only fills the field. It skips the setter, so no totals, date
                // bounds or grid contents are produced.
                if (payments == null && SaftAnalyser.Instance.SaftFile != null && SaftAnalyser.Instance.SaftFile.SourceDocuments != null)
                    payments = SaftAnalyser.Instance.SaftFile.SourceDocuments.Payments;

                return payments;
            }

            set
            {
                payments = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.Payments));

                // Each file's receipts and totals are loaded, whatever reference filter is typed; a
                // payments section without receipts has none to show.
                if (payments == null || payments.Payment == null)
                    return;

                DocNumberOfEntries = payments.Payment.Length;
                // Receipts whose PaymentStatus is A are left out. Only CreditAmount lines count,
                // and every other line adds 0. For example, a receipt with credit lines of 50 and
                // 30 gives 80, and a cancelled receipt with a credit line of 20 adds nothing. "c"
                // formats the sum as currency in the current culture.
                DocTotalCredit = payments.Payment.Where(c => c.DocumentStatus.PaymentStatus != PaymentStatus.A).Sum(
                    c => c.Line.Sum(l => l.ItemElementName == ItemChoiceType9.CreditAmount ? l.Item : 0)).ToString("c");
                DocTotalDebit = payments.Payment.Where(c => c.DocumentStatus.PaymentStatus != PaymentStatus.A).Sum(
                    c => c.Line.Sum(l => l.ItemElementName == ItemChoiceType9.DebitAmount ? l.Item : 0)).ToString("c");
                // These three are the totals declared in the file, shown beside the Doc* values
                // computed above for comparison.
                NumberOfEntries = payments.NumberOfEntries;
                TotalCredit = payments.TotalCredit.ToString("c");
                TotalDebit = payments.TotalDebit.ToString("c");

                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocNumberOfEntries));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocTotalCredit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocTotalDebit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.NumberOfEntries));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.TotalCredit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.TotalDebit));

                // The bounds are written to the fields, not the properties, so no filtering runs
                // here. The grid is filled with every receipt on the next line.
                filtroDataInicio = payments.Payment.Min(i => i.DocumentStatus.PaymentStatusDate);
                filtroDataFim = payments.Payment.Max(i => i.DocumentStatus.PaymentStatusDate);
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.FiltroDataInicio));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.FiltroDataFim));
                Payment = payments.Payment;
            }
        }

        private SourceDocumentsPaymentsPayment[] payment;

        public SourceDocumentsPaymentsPayment[] Payment
        {
            get { return payment; }

            set
            {
                payment = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.Payment));
            }
        }

        private SourceDocumentsPaymentsPayment currentPayment;

        public SourceDocumentsPaymentsPayment CurrentPayment
        {
            get { return currentPayment; }

            set
            {
                currentPayment = value;

                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.CurrentPayment));

                if (currentPayment == null)
                    return;

                // Operation makes debit lines negative. Tax.Item is treated as a percentage. For
                // example, a credit line of 100 at 23 gives a gross of 100 × (0.23 + 1) = 123, a
                // net of 100 and tax of 23. A debit line with the same values gives −123, −100 and
                // −23.
                DocGrossTotal = currentPayment.Line.Sum(c => c.Item * ((c.Tax.Item * (decimal)0.01) + 1) * Operation(c)).ToString("c");
                DocNetTotal = currentPayment.Line.Sum(c => c.Item * Operation(c)).ToString("c");
                DocTaxPayable = currentPayment.Line.Sum(c => c.Item * c.Tax.Item * (decimal)0.01 * Operation(c)).ToString("c");
                // These are the receipt's declared DocumentTotals, set beside the line-based Doc*
                // sums above.
                GrossTotal = currentPayment.DocumentTotals.GrossTotal.ToString("c");
                NetTotal = currentPayment.DocumentTotals.NetTotal.ToString("c");
                TaxPayable = currentPayment.DocumentTotals.TaxPayable.ToString("c");

                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocGrossTotal));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocNetTotal));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.DocTaxPayable));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.GrossTotal));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.NetTotal));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.TaxPayable));


                // The line grid shows this receipt's lines through the line filter; in show-all mode
                // it keeps every receipt's lines.
                FilterLines = FilterLines;
            }
        }

        /// <summary>
        /// The line grid's contents are always produced by the FilterLines setter and never set
        /// from a receipt directly.
        /// </summary>
        private SourceDocumentsPaymentsPaymentLine[] currentPaymentLines;

        public SourceDocumentsPaymentsPaymentLine[] CurrentPaymentLines
        {
            get { return currentPaymentLines; }

            set
            {
                currentPaymentLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.CurrentPaymentLines));
            }
        }

        private SourceDocumentsPaymentsPaymentLine currentPaymentLine;

        public SourceDocumentsPaymentsPaymentLine CurrentPaymentLine
        {
            get { return currentPaymentLine; }

            set
            {
                currentPaymentLine = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.CurrentPaymentLine));
            }
        }

        private Boolean showAllLines;

        public Boolean ShowAllLines
        {
            get { return showAllLines; }

            set
            {
                showAllLines = value;

                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.ShowAllLines));

                // Every receipt's lines or the selected receipt's, through the line filter.
                FilterLines = FilterLines;
            }
        }

        #endregion Main Properties

        #region filtro

        /// <summary>
        /// Starts at DateTime.MinValue. Once receipts load, it holds the earliest
        /// PaymentStatusDate.
        /// </summary>
        private DateTime filtroDataInicio;

        public DateTime FiltroDataInicio
        {
            get { return filtroDataInicio; }


            set
            {
                filtroDataInicio = value;
                FilterPaymentsByDate();
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.FiltroDataInicio));
            }
        }

        private DateTime filtroDataFim;

        public DateTime FiltroDataFim
        {
            get { return filtroDataFim; }

            set
            {
                filtroDataFim = value;
                FilterPaymentsByDate();
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentsViewModel>(x => x.FiltroDataFim));
            }
        }

        /// <summary>
        /// The range is inclusive at both ends and is compared against TransactionDate. It starts
        /// from the file's full receipt list, not the current grid, so any text filter from
        /// FilterPayment is dropped.
        /// </summary>
        private void FilterPaymentsByDate()
        {
            if (Payments != null && Payments.Payment != null)
            {
                var lista = SaftAnalyser.Instance.SaftFile.SourceDocuments.Payments.Payment.Where(i => i.TransactionDate >= filtroDataInicio && i.TransactionDate <= FiltroDataFim);

                Payment = lista.ToArray();
            }
        }

        #endregion filtro

        #region Filters

        private String filterPayment;

        public String FilterPayment
        {
            get { return filterPayment; }

            set
            {
                filterPayment = value;
                if (Payments == null || Payments.Payment == null)
                    return;
                // An empty filter restores every receipt in the file.
                if (String.IsNullOrEmpty(filterPayment))
                    Payment = SaftAnalyser.Instance.SaftFile.SourceDocuments.Payments.Payment;
                else
                {
                    // A case-insensitive substring match on either the receipt reference or the
                    // customer ID. For example, "abc" matches the reference "XABC1".
                    var lista = SaftAnalyser.Instance.SaftFile.SourceDocuments.Payments.Payment.Where(i => i.PaymentRefNo.IndexOf(filterPayment, StringComparison.OrdinalIgnoreCase) >= 0 || i.CustomerID.IndexOf(filterPayment, StringComparison.OrdinalIgnoreCase) >= 0);
                    Payment = lista.ToArray();
                }
            }
        }

        private String filterLines;

        public String FilterLines
        {
            get { return filterLines; }

            set
            {
                filterLines = value;
                // Filters every receipt's lines in show-all mode, else the selected receipt's; an
                // empty filter restores the full list.
                var linhas = ShowAllLines ? (Payments != null && Payments.Payment != null ? Payments.Payment.SelectMany(i => i.Line).ToArray() : null)
                                          : (CurrentPayment != null ? CurrentPayment.Line : null);
                if (linhas == null || String.IsNullOrEmpty(filterLines))
                    CurrentPaymentLines = linhas;
                else
                {
                    // A line matches on its LineNumber, or on any originating document number in
                    // SourceDocumentID. The match is a case-insensitive substring, so "ft" matches
                    // "FT A/12".
                    var lista = linhas.Where(l => l.LineNumber.IndexOf(filterLines, StringComparison.OrdinalIgnoreCase) >= 0 || l.SourceDocumentID.Any(s => s.OriginatingON.IndexOf(filterLines, StringComparison.OrdinalIgnoreCase) >= 0)); 

                    CurrentPaymentLines = lista.ToArray();
                }
            }
        }

        #endregion Filters

        #region Calculated properties

        /// <summary>
        /// These auto-properties raise no change events of their own. The Payments and
        /// CurrentPayment setters assign them and then notify explicitly, so any new assignment
        /// needs its own NotifyPropertyChanged call.
        /// </summary>
        public String DocGrossTotal { get; set; }

        public String DocNetTotal { get; set; }

        public String DocTaxPayable { get; set; }

        public int DocNumberOfEntries { get; set; }

        public String DocTotalCredit { get; set; }

        public String DocTotalDebit { get; set; }

        public String GrossTotal { get; set; }

        public String NetTotal { get; set; }

        public String TaxPayable { get; set; }

        /// <summary>
        /// This is a string, unlike DocNumberOfEntries, because it is copied from the file's
        /// declared count rather than counted.
        /// </summary>
        public String NumberOfEntries { get; set; }

        public String TotalCredit { get; set; }

        public String TotalDebit { get; set; }

        #endregion Calculated properties

        #region Menu Commands

        public SimpleCommand<Object, Object> DoOpenExcelCommand { get; private set; }

        /// <summary>
        /// In show-all mode the export gets every line of every receipt, ignoring the line filter.
        /// Otherwise it gets the filtered line list.
        /// </summary>
        private void OpenExcel(Object args)
        {
            PaymentViewModel.OpenPaymentInExcel(CurrentPayment, ShowAllLines ? Payments.Payment.SelectMany(p => p.Line).ToArray() : CurrentPaymentLines);
        }

        /// <summary>
        /// Only available while a receipt is selected.
        /// </summary>
        private Boolean CanOpenExcel(Object args)
        {
            return CurrentPayment != null;
        }

        #endregion Menu Commands

        #region Grid Commands

        public SimpleCommand<Object, Object> ShowInvoiceDetailsCommand { get; private set; }

        private void DoShowInvoiceDetails(Object args)
        {
            // Opens the selected receipt in its own document view.
            Workspace.Workspace.Instance.ShowDocument(new PaymentViewModel(CurrentPayment));
        }

        private Boolean CanShowInvoiceDetails(Object args)
        {
            return CurrentPayment != null;
        }

        public SimpleCommand<Object, Object> ShowCustomerCommand { get; private set; }

        /// <summary>
        /// The customers pane is shown first, and the mediator message carrying the customer ID is
        /// sent after it.
        /// </summary>
        private void DoShowCustomer(Object args)
        {
            Workspace.Workspace.Instance.ShowSaftPart(Tools.SaftPart.Customers);
            Mediator.Instance.NotifyColleagues<string>("FOCUS_CUSTOMER", CurrentPayment.CustomerID);
        }

        private Boolean CanShowCustomer(Object args)
        {
            return CurrentPayment != null;
        }

        #endregion Grid Commands

        /// <summary>
        /// Returns −1 for DebitAmount lines and +1 for every other line. This is the sign used in
        /// the CurrentPayment totals.
        /// </summary>
        private Int32 Operation(SourceDocumentsPaymentsPaymentLine l)
        {
            return l.ItemElementName == ItemChoiceType9.DebitAmount ? -1 : 1;
        }
    }
}
