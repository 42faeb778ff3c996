using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for SupplierView.xaml
    /// </summary>
    public partial class SupplierView : UserControl
    {
        public SupplierView()
        {
            InitializeComponent();
        }
    }
}
