/*
 * Code-behind for a user control with two grids, dataGridInvoices and dataGridInvoiceLines, where
 * each grid scrolls its own selected row into view whenever its selection changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for InvoicesView.xaml
    /// </summary>
    public partial class InvoicesView : UserControl
    {
        public InvoicesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Skips the scroll when the selection was cleared, since a null SelectedItem leaves
        /// nothing to bring into view.
        /// </summary>
        private void dataGridInvoices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGridInvoices.SelectedItem != null)
                dataGridInvoices.ScrollIntoView(dataGridInvoices.SelectedItem);
        }

        /// <summary>
        /// Works like the handler above but touches only dataGridInvoiceLines, so each grid scrolls
        /// on its own.
        /// </summary>
        private void dataGridInvoiceLines_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGridInvoiceLines.SelectedItem != null)
                dataGridInvoiceLines.ScrollIntoView(dataGridInvoiceLines.SelectedItem);
        }
    }
}
