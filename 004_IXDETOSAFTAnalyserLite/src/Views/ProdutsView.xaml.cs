/*
 * Code-behind for a user control whose only logic keeps the row selected in dataGridProducts
 * scrolled into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for ProdutsView.xaml
    /// </summary>
    public partial class ProdutsView : UserControl
    {
        public ProdutsView()
        {
            InitializeComponent();
        }

        private void dataGridProducts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection sets SelectedItem to null, and then the grid is left where it is
            // instead of being scrolled.
            if(dataGridProducts.SelectedItem != null)
                dataGridProducts.ScrollIntoView(dataGridProducts.SelectedItem);
        }
    }
}
