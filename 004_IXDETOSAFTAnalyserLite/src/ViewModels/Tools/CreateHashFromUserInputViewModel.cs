/*
 * Tool pane where the user types an invoice date, a system entry date, a number, a gross total and
 * a previous hash, and gets the signature back in Hash. The values sit in notifying properties
 * bound to the form. DoCreateHashCommand passes them unchanged to
 * SaftAnalyser.Instance.CreateHash, which signs with the key at PrivateKeyFileName. The command is
 * enabled only while that key file exists and a document number is typed. The pane docks on the
 * right and starts auto-hidden.
 */
using System;
using System.IO;
using Cinch;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    /// <summary>
    /// Tool pane that signs typed document values with the analyser's private key, the same way
    /// GenerateInvoiceHash signs the invoices of the file.
    /// </summary>
    public class CreateHashFromUserInputViewModel : ToolViewModel, ITool
    {
        #region Construtor

        public CreateHashFromUserInputViewModel()
            : base("Criar hash")
        {
            // InvoiceDate starts at midnight of today, while SystemEntryDate starts at the current
            // moment, time of day included.
            InvoiceDate = DateTime.Today;
            SystemEntryDate = DateTime.Now;
            // In the designer the command is not created and stays null.
            if (!Designer.IsInDesignMode)
            {
                DoCreateHashCommand = new SimpleCommand<object, object>(CanCreateHash, CreateHash);
            }
        }

        #endregion

        #region Valores

        DateTime invoiceDate;
        public DateTime InvoiceDate
        {
            get { return invoiceDate; }
            set
            {
                invoiceDate = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.InvoiceDate));
            }
        }

        DateTime systemEntryDate;
        public DateTime SystemEntryDate
        {
            get { return systemEntryDate; }
            set
            {
                systemEntryDate = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.SystemEntryDate));
            }
        }

        string invoiceNo;
        public string InvoiceNo
        {
            get { return invoiceNo; }
            set
            {
                invoiceNo = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.InvoiceNo));
            }
        }

        decimal grossTotal;
        /// <summary>
        /// Passed on as typed; nothing here rounds it before signing.
        /// </summary>
        public decimal GrossTotal
        {
            get { return grossTotal; }
            set
            {
                grossTotal = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.GrossTotal));
            }
        }

        string previousHash;
        /// <summary>
        /// CanCreateHash does not check this value, so it can be left empty.
        /// </summary>
        public string PreviousHash
        {
            get { return previousHash; }
            set
            {
                previousHash = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.PreviousHash));
            }
        }

        string hash;
        /// <summary>
        /// Each run overwrites the previous result.
        /// </summary>
        public string Hash
        {
            get { return hash; }
            set
            {
                hash = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CreateHashFromUserInputViewModel>(x => x.Hash));
            }
        }

        #endregion

        #region Commands

        public SimpleCommand<object, object> DoCreateHashCommand { get; private set; }

        /// <summary>
        /// A key that cannot be read leaves Hash empty and adds an error message.
        /// </summary>
        void CreateHash(object args)
        {
            Hash = SaftAnalyser.Instance.CreateHash(InvoiceDate, SystemEntryDate, InvoiceNo, GrossTotal, PreviousHash);
        }

        bool CanCreateHash(object args)
        {
            // File.Exists returns false for a null or empty path, so the command stays disabled
            // until a private key file is chosen. A GrossTotal of zero is allowed.
            return File.Exists(SaftAnalyser.Instance.PrivateKeyFileName) && !string.IsNullOrEmpty(InvoiceNo);
        }

        #endregion

        #region ITool

        PaneLocation preferredLocation = new PaneLocation() { Location = PaneLocation.RIGHT };
        public PaneLocation PreferredLocation
        {
            get { return preferredLocation; }
            set { preferredLocation = value; }
        }

        bool isAutoHidden = true;
        public bool IsAutoHidden
        {
            get { return isAutoHidden; }
            set { isAutoHidden = value; }
        }

        #endregion
    }
}
