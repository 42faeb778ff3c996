/*
 * Drives the sales invoice pane. On SAFT_FILE_OPENED it takes the new model's invoice array as is.
 * Selecting an invoice puts that invoice's lines in CurrentInvoiceLines, and
 * ShowInvoiceDetailsCommand opens the selection in its own InvoiceViewModel document. Each
 * property raises the change notification its bound grid needs, and ResetSaftFile clears all three
 * properties before another file is loaded.
 */
#region Imports

using System;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

#endregion Imports

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// Lists the sales invoices of the open file and the selected invoice's lines, and opens the
    /// selected invoice as a document.
    /// </summary>
    public class InvoicesViewModel : DocumentPartViewModel
    {
        #region Ctor

        public InvoicesViewModel()
            : base("Documentos comerciais")
        {
            // In the designer the pane neither registers for messages nor creates
            // ShowInvoiceDetailsCommand, which stays null there.
            if (Designer.IsInDesignMode)
                return;

            Mediator.Instance.Register(this);

            ShowInvoiceDetailsCommand = new SimpleCommand<Object, Object>(CanShowInvoiceDetails, DoShowInvoiceDetails);
        }

        internal override void ResetSaftFile()
        {
            Invoices = null;
            CurrentInvoice = null;
            CurrentInvoiceLines = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadInvoices(AuditFile saft)
        {
            // A file without sales invoices leaves Invoices at the null that ResetSaftFile set.
            if (saft != null && saft.SourceDocuments != null && saft.SourceDocuments.SalesInvoices != null)
                Invoices = saft.SourceDocuments.SalesInvoices.Invoice;
        }

        #endregion Ctor

        #region Main Properties

        private SourceDocumentsSalesInvoicesInvoice[] invoices;

        public SourceDocumentsSalesInvoicesInvoice[] Invoices
        {
            get { return invoices; }

            set
            {
                invoices = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoicesViewModel>(x => x.Invoices));
            }
        }

        private SourceDocumentsSalesInvoicesInvoice currentInvoice;

        public SourceDocumentsSalesInvoicesInvoice CurrentInvoice
        {
            get { return currentInvoice; }

            set
            {
                currentInvoice = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoicesViewModel>(x => x.CurrentInvoice));

                // Clearing the selection leaves the previous lines in place, so ResetSaftFile
                // clears CurrentInvoiceLines on its own.
                if (currentInvoice != null)
                    CurrentInvoiceLines = currentInvoice.Line;
            }
        }

        private SourceDocumentsSalesInvoicesInvoiceLine[] currentInvoiceLines;

        public SourceDocumentsSalesInvoicesInvoiceLine[] CurrentInvoiceLines
        {
            get { return currentInvoiceLines; }

            set
            {
                currentInvoiceLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<InvoicesViewModel>(x => x.CurrentInvoiceLines));
            }
        }

        #endregion Main Properties

        #region Grid Commands

        public SimpleCommand<Object, Object> ShowInvoiceDetailsCommand { get; private set; }

        private void DoShowInvoiceDetails(Object args)
        {
            // Each call builds a new InvoiceViewModel from the current selection and hands it to
            // the workspace to show.
            Workspace.Workspace.Instance.ShowDocument(new InvoiceViewModel(CurrentInvoice));
        }

        private Boolean CanShowInvoiceDetails(Object args)
        {
            // With no invoice selected the command reports that it cannot run, so the bound
            // control stays disabled.
            return CurrentInvoice != null;
        }

        #endregion Grid Commands
    }
}
