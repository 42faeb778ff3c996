/*
 * Code-behind for a user control whose one piece of logic keeps the selected row of
 * dataGridCustomers scrolled into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for CustomersView.xaml
    /// </summary>
    public partial class CustomersView : UserControl
    {
        public CustomersView()
        {
            InitializeComponent();
        }

        private void dataGridCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and then there is nothing to
            // scroll to, so the grid is left where it is.
            if(dataGridCustomers.SelectedItem != null)
                dataGridCustomers.ScrollIntoView(dataGridCustomers.SelectedItem);
        }
    }
}
