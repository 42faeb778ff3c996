/*
 * Picks a WPF style for each pane from the runtime type of the view model it shows. SelectStyle
 * tests the item against a fixed list of view model types in order and returns the matching Style
 * property; anything unmatched goes to the base StyleSelector. The Style properties are plain
 * settable properties, so they must be assigned before styles are requested. PaneLocation holds
 * three named pane positions and a mutable Location string.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    using IXDETO.SAFTAnalyserLite.ViewModels.Tools;

    /// <summary>
    /// The constants are fixed names for the left, right and bottom panes; Location is separate
    /// per-instance data that can hold one of them or any other string.
    /// </summary>
    public struct PaneLocation
    {
        public const string LEFT = "LeftPane";
        public const string RIGHT = "RightPane";
        public const string BOTTOM = "BottomPane";
        /// <summary>
        /// As a struct auto-property, Location is null in a default instance until it is set.
        /// </summary>
        public string Location { get; set; }
    }

    public class PanesStyleSelector : StyleSelector
    {
        public PanesStyleSelector()
        {
        }

        /// <summary>
        /// Any style left unassigned stays null, and SelectStyle then returns null for a matching
        /// item instead of falling back to the base selector.
        /// </summary>
        public Style CustomersStyle { get; set; }
        public Style GeneralLedgerStyle { get; set; }
        public Style GeneralLedgerEntriesStyle { get; set; }
        public Style HeaderStyle { get; set; }
        public Style InvoicesSummaryStyle { get; set; }
        public Style InvoicesStyle { get; set; }
        public Style InvoiceStyle { get; set; }
        public Style WorkingDocumentsStyle { get; set; }
        public Style MovementOfGoodsStyle { get; set; }
        public Style ProductsStyle { get; set; }
        public Style SaftStyle { get; set; }
        public Style SuppierStyle { get; set; }
        public Style TaxStyle { get; set; }
        public Style PaymentsStyle { get; set; }
        public Style ErrorMessagesStyle { get; set; }
        public Style SaftPartsStyle { get; set; }
        public Style ConvertPemKeyStyle { get; set; }
        public Style CreateHashFromUserInputStyle { get; set; }

        /// <summary>
        /// The first successful type test wins, so if one listed type derived from another, its
        /// place in this chain would decide which style it gets. A null item fails every test and
        /// reaches the base call.
        /// </summary>
        public override System.Windows.Style SelectStyle(object item, DependencyObject container)
        {
            if (item is CustomersViewModel)
            {
                return CustomersStyle;
            }
            else if (item is GeneralLedgerViewModel)
            {
                return GeneralLedgerStyle;
            }
            else if (item is GeneralLedgerEntriesViewModel)
            {
                return GeneralLedgerEntriesStyle;
            }
            else if (item is HeaderViewModel)
            {
                return HeaderStyle;
            }
            else if (item is InvoicesSummaryViewModel)
            {
                return InvoicesSummaryStyle;
            }
            else if (item is InvoicesViewModel)
            {
                return InvoicesStyle;
            }
            else if (item is InvoiceViewModel)
            {
                return InvoiceStyle;
            }
            else if (item is WorkingDocumentsViewModel)
            {
                return WorkingDocumentsStyle;
            }
            else if (item is MovementOfGoodsViewModel)
            {
                return MovementOfGoodsStyle;
            }
            else if (item is ProdutsViewModel)
            {
                return ProductsStyle;
            }
            else if (item is SupplierViewModel)
            {
                return SuppierStyle;
            }
            else if (item is SaftViewModel)
            {
                return SaftStyle;
            }
            else if (item is TaxViewModel)
            {
                return TaxStyle;
            }
            else if (item is PaymentsViewModel)
            {
                return PaymentsStyle;
            }
            else if (item is ConvertPemKeyViewModel)
            {
                return ConvertPemKeyStyle;
            }
            else if (item is ErrorMessagesViewModel)
            {
                return ErrorMessagesStyle;
            }
            else if (item is SaftPartsViewModel)
            {
                return SaftPartsStyle;
            }
            else if (item is CreateHashFromUserInputViewModel)
            {
                // This is the last type test; any other item goes to StyleSelector.SelectStyle,
                // which returns null by default.
                return CreateHashFromUserInputStyle;
            }
            else
                return base.SelectStyle(item, container);
        }
    }
}
