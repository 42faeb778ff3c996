/*
 * Backs the stock movements pane. On SAFT_FILE_OPENED it shows the new model's movement array as
 * is. Selecting a movement puts that movement's lines in CurrentStockMovementLines for the detail
 * grid. ResetSaftFile clears the list, the selection and the lines before another file is loaded,
 * and each setter raises the change notification the view binds to.
 */
#region Imports

using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

#endregion Imports

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// Lists the stock movements of the open file and the selected movement's lines.
    /// </summary>
    public class MovementOfGoodsViewModel : DocumentPartViewModel
    {
        public MovementOfGoodsViewModel()
            : base("Mercadorias")
        {
            // Registration is skipped in the designer, so no file reaches the pane there.
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            StockMovements = null;
            CurrentStockMovement = null;
            CurrentStockMovementLines = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadMovementOfGoods(AuditFile saft)
        {
            // A file without movements of goods leaves StockMovements at the null that
            // ResetSaftFile set.
            if (saft != null && saft.SourceDocuments != null && saft.SourceDocuments.MovementOfGoods != null)
                StockMovements = saft.SourceDocuments.MovementOfGoods.StockMovement;
        }

        private SourceDocumentsMovementOfGoodsStockMovement[] stockMovements;
        public SourceDocumentsMovementOfGoodsStockMovement[] StockMovements
        {
            get { return stockMovements; }
            set
            {
                stockMovements = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<MovementOfGoodsViewModel>(x => x.StockMovements));
            }
        }

        private SourceDocumentsMovementOfGoodsStockMovement currentStockMovement;
        /// <summary>
        /// Set from the grid's selection. A movement whose Line array is null also leaves the
        /// detail grid empty.
        /// </summary>
        public SourceDocumentsMovementOfGoodsStockMovement CurrentStockMovement
        {
            get { return currentStockMovement; }
            set
            {
                currentStockMovement = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<MovementOfGoodsViewModel>(x => x.CurrentStockMovement));
                // A null selection does not clear the lines; ResetSaftFile clears them separately.
                if (currentStockMovement != null)
                    CurrentStockMovementLines = currentStockMovement.Line;
            }
        }

        private SourceDocumentsMovementOfGoodsStockMovementLine[] currentStockMovementLines;
        public SourceDocumentsMovementOfGoodsStockMovementLine[] CurrentStockMovementLines
        {
            get { return currentStockMovementLines; }
            set
            {
                currentStockMovementLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<MovementOfGoodsViewModel>(x => x.CurrentStockMovementLines));
            }
        }
    }
}
