/*
 * Tool pane, exported through MEF under the name "Tabelas", that lists the sections of a SAF-T
 * file, such as invoices, payments, ledgers, customers and taxes, each with a Portuguese caption.
 * Activating an entry passes its section to the shared workspace, which shows that section.
 * Opening is allowed only once a SAF-T file has been loaded. The pane asks to sit on the left and
 * to be auto-hidden.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    [Export("Tabelas", typeof(ITool))]
    public class SaftPartsViewModel : ToolViewModel, ITool
    {
        #region Construtor

        public SaftPartsViewModel()
            : base("Tabelas")
        {
            // In the designer the command is left null.
            if (!Designer.IsInDesignMode)
            {
                // inicialização de comandos
                DoOpenSaftPartCommand = new SimpleCommand<object, object>(CanOpenSaftPart, OpenSaftPart);
            }
        }

        #endregion

        #region SaftFileDetails

        SaftPartDetails currentSaftPart;
        public SaftPartDetails CurrentSaftPart
        {
            get { return currentSaftPart; }
            set
            {
                currentSaftPart = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftPartsViewModel>(x => x.CurrentSaftPart));
            }
        }

        ObservableCollection<SaftPartDetails> saftParts;
        public ObservableCollection<SaftPartDetails> SaftParts
        {
            get
            {
                // The list is built lazily on first read with ten fixed entries, and a later set
                // replaces it and raises a change notice.
                if (saftParts == null)
                {
                    saftParts = new ObservableCollection<SaftPartDetails>();
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Invoices, Description = "Documentos comerciais" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.MovementOfGoods, Description = "Mercadorias" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Payments, Description = "Recibos" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.WorkingDocuments, Description = "Documentos conferência" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.GeneralLedgerEntries, Description = "Movimentos contabilísticos" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.GeneralLedger, Description = "Planos contas" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Customers, Description = "Clientes" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Supplier, Description = "Fornecedores" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Products, Description = "Produtos" });
                    saftParts.Add(new SaftPartDetails() { Name = SaftPart.Tax, Description = "Impostos" });

                }
                return saftParts;
            }
            set
            {
                saftParts = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftPartsViewModel>(x => x.SaftParts));
            }
        }

        #endregion

        #region ITool

        /// <summary>
        /// Default placement for the ITool host: left side.
        /// </summary>
        PaneLocation preferredLocation = new PaneLocation() { Location = PaneLocation.LEFT };
        public PaneLocation PreferredLocation
        {
            get { return preferredLocation; }
            set { preferredLocation = value; }
        }

        /// <summary>
        /// Starts auto-hidden.
        /// </summary>
        bool isAutoHidden = true;
        public bool IsAutoHidden
        {
            get { return isAutoHidden; }
            set { isAutoHidden = value; }
        }

        #endregion

        #region Commands


        public SimpleCommand<object, object> DoOpenSaftPartCommand { get; set; }

        void OpenSaftPart(object obj)
        {
            // The argument must be an EventToCommandArgs whose CommandParameter is a
            // SaftPartDetails. Any other argument, or a null parameter, does nothing, and a
            // parameter of another type throws on the cast.
            var eventArgs = obj as EventToCommandArgs;
            if (eventArgs != null && eventArgs.CommandParameter != null)
            {
                ViewModels.Workspace.Workspace.Instance.ShowSaftPart(((SaftPartDetails)eventArgs.CommandParameter).Name);
            }
        }


        /// <summary>
        /// Depends only on whether a SAF-T file is loaded, not on which entry is chosen.
        /// </summary>
        bool CanOpenSaftPart(object arg)
        {
            return SaftAnalyser.Instance.SaftFile != null;
        }
        #endregion
    }

    /// <summary>
    /// Value type pairing a section with its caption. ImageSource is never set by the list above,
    /// so it stays null there.
    /// </summary>
    public struct SaftPartDetails
    {
        public SaftPart Name { get; set; }
        public string Description { get; set; }
        public string ImageSource { get; set; }
    }
}
